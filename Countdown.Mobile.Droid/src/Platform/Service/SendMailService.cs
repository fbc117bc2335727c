/*
 * Opens a mail composer through a chooser, prefilled with recipient, subject and body. CanSendMail
 * reports that mail can always be sent.
 */
using Android.Content;
using Android.Net;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Services;
using MvvmCross.Platform.Droid.Platform;

namespace Countdown.Mobile.Droid.Platform.Service
{
    public class SendMailService : MvxAndroidTask, ISendMailService
    {
        public bool CanSendMail
        {
            get
            {
                return true;
            }
        }

        public void LaunchEmailTask(string recipient, string subject, string defaultMessage)
        {
            // A mailto URI with ActionSendto limits the chooser to apps that handle email
            // addresses.
            Intent sendIntent = new Intent(Intent.ActionSendto, Uri.FromParts("mailto", recipient, null));
            sendIntent.PutExtra(Intent.ExtraSubject, subject);
            sendIntent.PutExtra(Intent.ExtraText, defaultMessage);

            StartActivity(Intent.CreateChooser(sendIntent, Strings.SendFeedback));
        }
    }
}
