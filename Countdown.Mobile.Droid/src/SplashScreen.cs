using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Views;

namespace Countdown.Mobile.Droid
{
    /// <summary>
    /// The launcher: shows while Setup runs, then the app's first screen replaces it.
    /// </summary>
    [Activity(Label = "Countdown", MainLauncher = true, NoHistory = true, Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
        }
    }
}
