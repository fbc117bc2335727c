/*
 * Opens a URL by sending a view intent through a chooser, so the user picks the app that shows it.
 * StartActivity comes from the MvvmCross Android task base.
 */
using Android.Content;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Services;
using MvvmCross.Platform.Droid.Platform;

namespace Countdown.Mobile.Droid.Platform.Service
{
    public class UrlOpenService : MvxAndroidTask, IUrlOpenService
    {
        public void Open(string url)
        {
            Intent launchIntent = new Intent(Intent.ActionView);
            launchIntent.SetData(Android.Net.Uri.Parse(url));

            StartActivity(Intent.CreateChooser(launchIntent, Strings.OpenUrl));
        }
    }
}
