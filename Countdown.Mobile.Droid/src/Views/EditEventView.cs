/*
 * Lets the user edit an event on Android. OnCreate hooks the time zone, date, time and font colour
 * fields to click handlers, and sets up two switches: one drives a notification dialog, the other
 * starts an image-cropping activity. OnViewModelSet gives the view model a RegisterAlarm delegate
 * and re-syncs both switches without firing their handlers. OnActivityResult turns a cropped image
 * into Base64 text in ViewModel.ImageData; a failed or cancelled crop turns the image switch off,
 * which runs the same handler that clears the image. RegisterAlarm cancels and, unless
 * notifications are disabled, re-sets an exact alarm broadcast for the event.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Graphics;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V4.App;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;

using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Platform.Components;
using Countdown.Mobile.Droid.Dialogs;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.WeakSubscription;

using Android.Support.V7.Widget;
using static Android.Widget.CompoundButton;

using Com.Theartofdev.Edmodo.Cropper;

using CoreStrings = Countdown.Mobile.Core.Localisation.Strings;

using SDebug = System.Diagnostics.Debug;
using Java.Util;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using Countdown.Mobile.Core.Enumerations;

namespace Countdown.Mobile.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class EditEventView : BaseEventDetailsView<EditEventViewModel>
    {
        public static readonly int PickImageId = 1000;
        /// <summary>
        /// Preview of the background image; emptied through SetImageDrawable(null) whenever the
        /// image switch goes off.
        /// </summary>
        private ImageView selectedImageView;
        /// <summary>
        /// Kept so OnViewModelSet, OnActivityResult and OnDestroy can reach the switch found in
        /// OnCreate; it is on exactly when ViewModel.ImageData is non-empty at sync time.
        /// </summary>
        private SwitchCompat backgroundImageSwitch;
        /// <summary>
        /// Kept so OnViewModelSet, ResetNotificationType and OnDestroy can reach the switch found
        /// in OnCreate.
        /// </summary>
        private SwitchCompat notificationSwitch;

        protected override int LayoutId
            => Resource.Layout.edit_event_view;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The view model's time zone command shows its dialog through this delegate, since
            // showing it needs this activity.
            ViewModel.SelectTimeZoneCommandAction = ShowTimeZoneDialog;

            var timeZoneEdit = FindViewById<EditText>(Resource.Id.selected_timezone_edit);
            if (timeZoneEdit != null)
            {
                // The MvvmCross weak subscription keeps the edit text from holding this activity
                // alive; the null checks let the view load when a field is absent from the layout.
                timeZoneEdit.WeakSubscribe(nameof(timeZoneEdit.Click), TimeZoneEditTextClick);
            }

            var dateEditText = FindViewById<EditText>(Resource.Id.edit_date_edittext);
            if (dateEditText != null)
            {
                dateEditText.WeakSubscribe(nameof(dateEditText.Click), OnChooseDateButtonClick);
            }

            var timeEdit = FindViewById<EditText>(Resource.Id.edit_time_edittext);
            if (timeEdit != null)
            {
                timeEdit.WeakSubscribe(nameof(timeEdit.Click), OnChooseTimeButtonClick);
            }

            var fontColourEditText = FindViewById<EditText>(Resource.Id.font_colour_edittext);
            if (fontColourEditText != null)
            {
                fontColourEditText.WeakSubscribe(nameof(fontColourEditText.Click), EventFontColourEditTextClick);
            }

            notificationSwitch = FindViewById<SwitchCompat>(Resource.Id.edit_notification_on_off_switch);
            if (notificationSwitch != null)
            {
                // A null view model shows the switch off; the state is set before the handler is
                // attached, so it does not open the notification dialog.
                notificationSwitch.Checked = ViewModel?.HasNotification ?? false;
                notificationSwitch.CheckedChange += EventNotificationSwitchCheckedChange;
            }

            backgroundImageSwitch = FindViewById<SwitchCompat>(Resource.Id.background_image_choice_on_off_switch);

            if (backgroundImageSwitch != null)
            {
                // Set before the handler is attached, so an event that already has an image does
                // not start the crop activity here.
                backgroundImageSwitch.Checked = !string.IsNullOrEmpty(ViewModel?.ImageData);

                backgroundImageSwitch.CheckedChange += BackgroundImageSwitchCheckedChange;
            }

            selectedImageView = FindViewById<ImageView>(Resource.Id.selected_image_view);

            // bindings
            var set = this.CreateBindingSet<EditEventView, EditEventViewModel>();

            // The progress indicator is visible while the view model reports IsBusy.
            set.Bind(Progress)
                .For(p => p.Visible)
                .To(vm => vm.IsBusy);

            set.Apply();
        }

        /// <summary>
        /// A view model can arrive after OnCreate found the switches, so both are re-synced here
        /// with their handlers detached while Checked is set.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // The view model calls back into RegisterAlarm to schedule the Android alarm for the
            // event.
            ViewModel.RegisterAlarm = RegisterAlarm;

            if (backgroundImageSwitch != null)
            {
                // Setting Checked fires CheckedChange. With the handler attached, turning on would
                // launch cropping and turning off would empty ImageData.
                backgroundImageSwitch.CheckedChange -= BackgroundImageSwitchCheckedChange;

                backgroundImageSwitch.Checked = !string.IsNullOrEmpty(ViewModel?.ImageData);

                backgroundImageSwitch.CheckedChange += BackgroundImageSwitchCheckedChange;
            }

            if (notificationSwitch != null)
            {
                notificationSwitch.CheckedChange -= EventNotificationSwitchCheckedChange;
                // Same pattern as above: detach, set, reattach, so syncing never opens the
                // notification dialog or stores a disabled notification.
                notificationSwitch.Checked = ViewModel?.HasNotification ?? false;
                notificationSwitch.CheckedChange += EventNotificationSwitchCheckedChange;
            }
        }

        /// <summary>
        /// After destruction, no further checked change on the switches reaches this activity's
        /// handlers.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (backgroundImageSwitch != null)
            {
                backgroundImageSwitch.CheckedChange -= BackgroundImageSwitchCheckedChange;
            }

            if (notificationSwitch != null)
            {
                notificationSwitch.CheckedChange -= EventNotificationSwitchCheckedChange;
            }
        }

        /// <summary>
        /// Only results for the crop library's request code are handled. A good crop is read
        /// through the content resolver, copied whole into memory and stored as Base64, so 3 bytes
        /// become 4 characters. Every other outcome turns the image switch off.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == CropImage.CropImageActivityRequestCode)
            {
                try
                {
                    // A null intent leaves result null, which falls through to the non-OK branches
                    // below.
                    var result = data != null ? CropImage.GetActivityResult(data) : null;
                    if (resultCode == Result.Ok && result?.Uri != null)
                    {
                        // Both streams are disposed once the bytes are copied.
                        using (var imageStream = ContentResolver.OpenInputStream(result.Uri))
                        using (var memoryStream = new MemoryStream())
                        {
                            imageStream.CopyTo(memoryStream);
                            var bytes = memoryStream.ToArray();

                            ViewModel.ImageData = Convert.ToBase64String(bytes);
                        }

                        // Returning here skips the branches below, so a good crop leaves the
                        // switch on.
                        return;
                    }

                    // The crop library reports its own failures with a separate result code, cast
                    // here so it can be compared with Result.
                    if (resultCode == (Result)CropImage.CropImageActivityResultErrorCode)
                    {
                        Toast.MakeText(this, CoreStrings.ErrorWithImage, ToastLength.Long).Show();

                        // remove the picked image from what happens next
                        backgroundImageSwitch.Checked = false;
                    }
                    else
                    {
                        // A cancel only gets a debug trace; any other non-OK code also ends up
                        // here.
                        if (resultCode == Result.Canceled)
                            SDebug.WriteLine("Image selection canceled.");

                        // remove the picked image from what happens next
                        backgroundImageSwitch.Checked = false;
                    }
                }
                catch (Exception e)
                {
                    // A failure while reading or encoding the image is traced and then handled
                    // like a crop error.
                    MvxTrace.Instance.Trace(MvxTraceLevel.Error, "OnActivityResult", e.Message);

                    Toast.MakeText(this, CoreStrings.ErrorWithImage, ToastLength.Long).Show();

                    // remove the picked image from what happens next
                    backgroundImageSwitch.Checked = false;
                }
            }
        }

        /// <summary>
        /// Turning the switch on opens the notification dialog, preselected with the current offset
        /// or Disable when none is set. The choice comes back through SetNotificationType, or
        /// ResetNotificationType turns the switch off again. Turning the switch off stores a
        /// Disable notification type.
        /// </summary>
        private void EventNotificationSwitchCheckedChange(object sender, CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                var dialog = new EventNotificationDialog
                {
                    ViewModel = Mvx.IocConstruct<EventNotificationViewModel>(),
                    ParentCallback = SetNotificationType,
                    ResetCallback = ResetNotificationType,
                    SelectedEventNotificationType = ViewModel?.SelectedEventNotificationType?.NotificationOffset ?? NotificationOffset.Disable
                };

                dialog.Show(SupportFragmentManager, "EventNotificationDialog");
            }
            else
            {
                ViewModel.SetSelectedEventNotificationType(new EventNotificationType { NotificationOffset = NotificationOffset.Disable });
            }
        }

        /// <summary>
        /// Turning the switch on starts the crop activity, which reports back to OnActivityResult;
        /// turning it off empties ImageData and the preview.
        /// </summary>
        private void BackgroundImageSwitchCheckedChange(object sender, CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                // then we need to enable the cropping dialog to allow the user 
                var backgroundLayout = FindViewById<ConstraintLayout>(Resource.Id.backgroundLayout);

                // Reduces the layout size to its smallest ratio. For example, 1080 by 1920 gives a
                // divisor of 120, so the crop is fixed at 9:16.
                var divisor = GreatestCommonDivisor(backgroundLayout.Width, backgroundLayout.Height);

                // Output is a JPEG at quality 65 of 100, and Start(this) routes the result to this
                // activity's OnActivityResult.
                CropImage.Activity()
                    .SetGuidelines(CropImageView.Guidelines.On)
                    .SetFixAspectRatio(true)
                    .SetAspectRatio(backgroundLayout.Width / divisor, backgroundLayout.Height / divisor)
                    .SetActivityTitle(CoreStrings.CropImage)
                    .SetOutputCompressFormat(Bitmap.CompressFormat.Jpeg)
                    .SetOutputCompressQuality(65)
                    .Start(this);
            }
            else
            {
                // An empty string, not null, marks no image; the other checks use
                // string.IsNullOrEmpty.
                ViewModel.ImageData = string.Empty;
                selectedImageView.SetImageDrawable(null);
            }
        }
        private void EventFontColourEditTextClick(object sender, System.EventArgs e)
        {
            ShowColourDialog();
        }

        /// <summary>
        /// Each dialog gets a new ColourSelectorViewModel from the IoC container, and the picked
        /// colour returns through SetSelectedColour.
        /// </summary>
        private void ShowColourDialog()
        {
            var dialog = new ColourSelectorFragmentDialog
            {
                ViewModel = Mvx.IocConstruct<ColourSelectorViewModel>(),
                ParentCallback = SetSelectedColour
            };
            dialog.Show(SupportFragmentManager, "ColourDialog");
        }

        private void SetSelectedColour(EventColour colour)
        {
            ViewModel?.SetSelectedColour(colour);
        }

        private void SetNotificationType(EventNotificationType notificationType)
        {
            ViewModel?.SetSelectedEventNotificationType(notificationType);
        }

        /// <summary>
        /// Turning the switch off fires EventNotificationSwitchCheckedChange, which stores a
        /// disabled notification type.
        /// </summary>
        private void ResetNotificationType()
        {
            notificationSwitch.Checked = false;
        }

        /// <summary>
        /// The broadcast intent for AlarmBroadcastReceiver carries the event name and time, and
        /// requestCode keys the pending intent. An alarm already set for that pending intent is
        /// cancelled first, and a new one is set only when the offset is not Disable, so Disable
        /// just removes the alarm.
        /// </summary>
        private void RegisterAlarm(string name, string time, int requestCode, AlarmSettings settings, NotificationOffset notificationOffset)
        {
            var alarmIntent = new Intent(this, typeof(AlarmBroadcastReceiver));
            alarmIntent.PutExtra("eventName", name);
            alarmIntent.PutExtra("eventTime", time);

            // CancelCurrent drops an existing pending intent with the same request code, so the
            // new extras are the ones delivered.
            var pendingIntent = PendingIntent.GetBroadcast(this, requestCode, alarmIntent, PendingIntentFlags.CancelCurrent);

            var alarmManager = (AlarmManager)GetSystemService(Context.AlarmService);

            // cancel pending intent in case there was one already before
            alarmManager.Cancel(pendingIntent);

            if (notificationOffset != NotificationOffset.Disable)
            {
                // The time is built in UTC with seconds at zero. Calendar months count from zero,
                // so settings.Month 3 is passed as 2.
                var date = Calendar.GetInstance(Java.Util.TimeZone.GetTimeZone("UTC"));

                date.Set(settings.Year, settings.Month - 1, settings.Day, settings.Hour, settings.Minute, 0);

                // An Rtc alarm uses wall-clock milliseconds since the epoch and, unlike RtcWakeup,
                // does not wake a sleeping device.
                alarmManager.SetExact(AlarmType.Rtc, date.TimeInMillis, pendingIntent);
            }

        }

        /// <summary>
        /// Trace for 1080 and 1920: (1080, 1920), (1920, 1080), (1080, 840), (840, 240), (240,
        /// 120), (120, 0), which returns 120.
        /// </summary>
        private int GreatestCommonDivisor(int width, int height)
        {
            //Euclid's algorithm
            if (height == 0)
            {
                return width;
            }

            return GreatestCommonDivisor(height, width % height);
        }
    }
}
