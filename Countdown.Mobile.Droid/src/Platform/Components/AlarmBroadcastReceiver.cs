/*
 * Turns a received broadcast into a high-priority, vibrating notification that opens SplashScreen
 * when tapped. The event name and event time are read from intent extras. If an extra is missing,
 * a localised default string is used instead.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Droid.Bootstrap;
using Countdown.Mobile.Droid.Dialogs;
using Countdown.Mobile.Droid.Platform;
using Countdown.Mobile.Droid.Platform.Components;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using Android.Support.V7.App;

namespace Countdown.Mobile.Droid.Platform.Components
{
    [BroadcastReceiver(Enabled = true, Exported = true)]
    public class AlarmBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// A fixed id means each new notification replaces the previous one instead of stacking.
        /// </summary>
        private const int NotificationId = 1001;
        private const int PendingIntentId = 1002;

        public override void OnReceive(Context context, Intent intent)
        {
            // Extras that were not supplied come back null, so the defaults fill the title and
            // text.
            var eventName = intent.GetStringExtra("eventName") ?? Strings.DefaultNotificationTitle;
            var eventTime = intent.GetStringExtra("eventTime") ?? Strings.DefaultNotificationContent;

            Intent resultIntent = new Intent(context, typeof(SplashScreen));

            Android.App.TaskStackBuilder stackBuilder = Android.App.TaskStackBuilder.Create(context);
            stackBuilder.AddNextIntent(resultIntent);
            // UpdateCurrent reuses the one pending intent under PendingIntentId and refreshes it
            // instead of creating another.
            PendingIntent resultPendingIntent = stackBuilder.GetPendingIntent(PendingIntentId, PendingIntentFlags.UpdateCurrent);

            var builder = new Android.Support.V7.App.NotificationCompat.Builder(context)
                .SetContentIntent(resultPendingIntent)
                .SetAutoCancel(true)
                .SetPriority((int)NotificationPriority.High)
                .SetDefaults((int)NotificationDefaults.Vibrate)
                .SetContentTitle(eventName)
                .SetContentText(eventTime)
                .SetSmallIcon(Resource.Drawable.notification_background)
                .SetLargeIcon(BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.notif_icon));

            var notification = builder.Build();

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            // If the service lookup yields null, nothing is shown and no exception is thrown.
            notificationManager?.Notify(NotificationId, notification);
        }
    }
}
