/*
 * Drives the Android app as a user would, through taps, typing, pickers, menus, the back key and
 * delivered alarms, and checks both the screen text and the events file on disk. Each test builds
 * a Device with its own home folder and stored events, then starts from the launcher. Every action
 * is wrapped in Do, so the app settles before the next check. The screen text lists rows as "- "
 * lines, which the asserts search. Event times are set relative to Now, which is fixed when the
 * class first loads.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Graphics.Drawables;
using Android.Widget;
using Com.Theartofdev.Edmodo.Cropper;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Droid.Views;
using Xunit;
using static Android.AndroidUser;
using static Countdown.Mobile.Droid.Tests.Device;
using CoreStrings = Countdown.Mobile.Core.Localisation.Strings;

namespace Countdown.Mobile.Droid.Tests
{
    /// <summary>
    /// What the user does on each screen, started from the launcher and driven as a user drives it.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Now is read once for the whole class, so every event time here is relative to that
        /// moment while real time keeps running past it.
        /// </summary>
        private static readonly DateTime Now = DateTime.UtcNow;

        [Fact]
        public void TheListSortsByTimeLeftAndFlashesAnOverdueEventUntilOpened()
        {
            // Overdue is an hour past and not actioned, so it stays current; Seen is actioned and
            // three days old, so it appears only on the past tab.
            new Device(Event("Later", Now.AddDays(2)), Event("Sooner", Now.AddDays(1)), Event("Overdue", Now.AddHours(-1)), Event("Seen", Now.AddDays(-3), actioned: true)).Start();

            // The stored event has no seconds, so one day on it is less than a day away: 23 hours.
            Assert.Contains("- Overdue 000 Days 00 Hours 00 Minutes 00 Seconds\n    - Sooner 000 Days 23 Hours", Screen.Replace("\r", ""));
            // Two days ahead with the seconds dropped leaves 1 day 23 hours and some minutes.
            Assert.Contains("- Later 001 Days 23 Hours", Screen);
            var digits = View<TextView>(Resource.Id.eventDays);
            // Six samples 350 ms apart span about two seconds, long enough to see the overdue
            // row's digits in both colours.
            var colours = Enumerable.Range(0, 6).Select(_ => { AndroidHost.Run(TimeSpan.FromMilliseconds(350)); return digits.TextColor.ToString(); }).Distinct();
            // The digits alternate between black and the event's red; the colours are sorted as
            // text before comparing.
            Assert.Equal(new[] { "#FF000000", "#FFF44336" }, colours.OrderBy(c => c));

            Do(() => Tap("past"));
            Assert.Contains("- Seen 003 Days", Screen);
            Assert.DoesNotContain("Overdue", Screen);
        }

        [Fact]
        public void AddingAnEventChecksTheFormSavesAndToastsItsCutTitle()
        {
            // The device zone becomes the form's default, so the stored event carries
            // Europe/Brussels.
            Environment.SetEnvironmentVariable("TZ", "Europe/Brussels");
            var device = new Device();
            device.Start();

            Do(() => Tap("fab"));
            WaitForScreen<AddEventView>();
            Do(() => Tap("Save"));
            // The title error is shown on the eventname field.
            Assert.Contains($"eventname_error: {CoreStrings.TitleEmpty}", Screen);
            Assert.Contains(CoreStrings.DateEmpty, Screen);
            Assert.Contains(CoreStrings.TimeEmpty, Screen);

            Type("eventname", "Summer holiday in the mountains");
            Do(() => Tap("eventdate"));
            // A recurring event a year back is refused by the date check before anything is
            // stored.
            Do(() => PickDate(Now.Year - 1, 8, 1));
            Do(() => Tap("eventtime"));
            Do(() => PickTime(9, 30));
            Do(() => Tap("viewRecurring"));
            Do(() => Tap("Save"));
            Assert.Contains(CoreStrings.DateCanNotBePastIfRecurring, Screen);

            Do(() => Tap("eventdate"));
            // Only the date changes here; title, time and recurrence are still set from before.
            Do(() => PickDate(Now.Year + 1, 8, 1));
            Do(() => Tap("Save"));
            WaitForScreen<RootView>();

            // The toast keeps the first 17 characters of the title, the same cut as in the core
            // tests.
            Assert.Equal("Countdown started for \"Summer holiday in...\"", AndroidHost.Toasts.Last());
            Assert.Contains("- Summer holiday in the mountains (recurring)", Screen);
            var stored = Assert.Single(device.Stored);
            // The 09:30 entered is stored as is, in the Brussels zone, not converted to UTC.
            Assert.Equal((Now.Year + 1, 8, 1, 9, 30, "Europe/Brussels", true), (stored.Year, stored.Month, stored.Day, stored.Hour, stored.Minute, stored.TimeZoneId, stored.IsRecurring));
        }

        [Fact]
        public void TheTimeZonePickerListsZonesWithOffsetsAndSetsTheChosenOne()
        {
            new Device().Start();
            Do(() => Tap("fab"));
            WaitForScreen<AddEventView>();

            Do(() => Tap("eventtimezone"));
            // The zone dialog lists each zone with its current offset.
            Assert.Contains("- Tokyo, Osaka (UTC+09:00)", Screen);
            Do(() => Tap("Tokyo, Osaka"));

            // Choosing a zone closes the dialog and writes the zone's label and offset into the
            // field.
            Assert.Null(AndroidHost.ShownDialog);
            Assert.Equal("Tokyo, Osaka (UTC+09:00)", View<EditText>(Resource.Id.eventtimezone).Text);
        }

        [Fact]
        public void TheDetailShowsTheEventItsImageAndTogglesItsOptionsAndOpeningAnOverdueEventActionsIt()
        {
            // Trip is 3 days 1 hour ahead and has an image; Overdue is an hour past and not
            // actioned.
            var device = new Device(Event("Trip", Now.AddDays(3).AddHours(1), image: Png), Event("Overdue", Now.AddHours(-1)));
            device.Start();

            Do(() => Tap("Trip"));
            WaitForScreen<EventDetailView>();
            Assert.Equal("Trip", View<TextView>(Resource.Id.eventTitle).Text);
            Assert.Equal("003", View<TextView>(Resource.Id.eventDays).Text);
            // Days are padded to three digits in the countdown but shown unpadded as a total.
            Assert.Equal("3", View<TextView>(Resource.Id.eventTotalDays).Text);
            Assert.StartsWith($"{Now.AddDays(3).AddHours(1):dddd d MMMM yyyy}", View<TextView>(Resource.Id.eventFullDate).Text);
            // The stored image is drawn as the detail's bitmap background.
            Assert.IsType<BitmapDrawable>(View<FrameLayout>(Resource.Id.eventImageBackground).Background);

            // Each double tap toggles the edit hint, hiding it and then showing it again.
            Do(DoubleTap);
            Assert.False(View<TextView>(Resource.Id.edit_event_label).IsShown);
            Do(DoubleTap);
            Assert.True(View<TextView>(Resource.Id.edit_event_label).IsShown);

            // Paused under the edit screen, the detail's background holds no freed bitmap; back on
            // top, it shows the image again.
            Do(() => Menu("Edit"));
            WaitForScreen<EditEventView>();
            var background = AndroidHost.Activities.OfType<EventDetailView>().Single().FindViewById<FrameLayout>(Resource.Id.eventImageBackground);
            // While paused, the detail may have no bitmap background, but any bitmap it has must
            // not be recycled.
            Assert.False((background.Background as BitmapDrawable)?.Bitmap.IsRecycled ?? false);
            Do(AndroidHost.Back);
            // Back on top, the background is a bitmap again and has not been recycled.
            Assert.False(Assert.IsType<BitmapDrawable>(background.Background).Bitmap.IsRecycled);

            Do(AndroidHost.Back);
            Do(() => Tap("Overdue"));
            // Opening an overdue event marks it actioned in the file, so the test waits until the
            // stored flag is set.
            WaitFor(() => device.Stored.Single(e => e.Title == "Overdue").Actioned);
            Do(AndroidHost.Back);
            Do(() => Tap("past"));
            // Once actioned, the event is listed on the past tab.
            Assert.Contains("- Overdue", Screen);
        }

        [Fact]
        public void EditingChangesEveryFieldStoresItSetsTheReminderAlarmAndTheAlarmNotifies()
        {
            var device = new Device(Event("Concert", Now.AddDays(10)));
            device.Start();
            var image = Path.Combine(device.Home, "photo.png");
            // A real PNG file is written into the home folder to serve as the crop result below.
            File.WriteAllBytes(image, Convert.FromBase64String(Png));

            Do(() => Tap("Concert"));
            WaitForScreen<EventDetailView>();
            Do(() => Menu("Edit"));
            WaitForScreen<EditEventView>();
            Assert.Equal("Concert", View<EditText>(Resource.Id.eventname).Text);
            Assert.Equal($"{Now.AddDays(10):yyyy-MM-dd}", View<EditText>(Resource.Id.edit_date_edittext).Text);

            Type("eventname", "Opera");
            Do(() => Tap("edit_date_edittext"));
            Do(() => PickDate(Now.Year + 2, 5, 20));
            Do(() => Tap("edit_time_edittext"));
            Do(() => PickTime(19, 45));
            Do(() => Tap("selected_timezone_edit"));
            Do(() => Tap("London, Dublin"));
            Do(() => Tap("viewRecurring"));
            Do(() => Tap("font_colour_edittext"));
            Do(() => Tap("#FF009688"));
            Do(() => Tap("edit_notification_on_off_switch"));
            Do(() => Tap(CoreStrings.Notification1HourBefore));
            Do(() => Tap("background_image_choice_on_off_switch"));
            // The crop completes as if the user had picked the image file, which the form then
            // shows.
            Do(() => CropImage.Complete(image));
            Assert.NotNull(View<ImageView>(Resource.Id.selected_image_view).Bitmap);
            Do(() => Tap("Save"));
            WaitForScreen<EventDetailView>();

            var stored = Assert.Single(device.Stored);
            // Every edited field is stored, with the zone picked in the zone dialog.
            Assert.Equal(("Opera", Now.Year + 2, 5, 20, 19, 45, "Europe/London"), (stored.Title, stored.Year, stored.Month, stored.Day, stored.Hour, stored.Minute, stored.TimeZoneId));
            // Teal is the colour tapped by its hex value, and the stored image data is the same
            // text that was written to the file.
            Assert.Equal((true, EventColour.MD_Teal_500_009688, NotificationOffset.OneHour, Png), (stored.IsRecurring, stored.Colour, stored.NotificationOffset, stored.ImageData));
            var alarm = Assert.Single(AndroidHost.Alarms);
            Assert.Equal(-2116285099, alarm.Intent.RequestCode);
            // 19:45 in London in May is 18:45 UTC under summer time, and one hour earlier gives
            // the 17:45 UTC trigger.
            Assert.Equal(new DateTimeOffset(Now.Year + 2, 5, 20, 17, 45, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(), alarm.TriggerAtMillis);

            // Delivering the alarm's intent raises one notification that carries the event title
            // and its local date and time.
            AndroidHost.DeliverAlarm(alarm.Intent);
            var notification = Assert.Single(AndroidHost.Notifications);
            Assert.Equal("Opera", notification.Title);
            Assert.StartsWith($"{new DateTime(Now.Year + 2, 5, 20):dddd d MMMM yyyy} 19:45", notification.Text);
            Do(() => AndroidHost.TapNotification(notification));
            WaitForScreen<RootView>();
        }

        [Fact]
        public void TheColourPickerOffersTwentyColoursInRowsOfFour()
        {
            new Device(Event("Concert", Now.AddDays(10))).Start();
            Do(() => Tap("Concert"));
            Do(() => Menu("Edit"));
            WaitForScreen<EditEventView>();

            Do(() => Tap("font_colour_edittext"));
            // Colour rows are the lines starting with "- [#", one bracketed hex value per colour.
            var rows = Screen.Split('\n').Where(l => l.TrimStart().StartsWith("- [#")).ToList();
            Assert.Equal(5, rows.Count);
            // Each line has four brackets, so 5 rows of 4 give the 20 colours.
            Assert.All(rows, row => Assert.Equal(4, row.Split('[').Length - 1));
            Do(() => Tap("#FF795548"));
            // The field shows the colour's name, not its hex value.
            Assert.Equal(CoreStrings.Brown, View<EditText>(Resource.Id.font_colour_edittext).Text);
        }

        [Fact]
        public void TheSwitchesShowTheStoredReminderAndImageAndThePickerMarksTheCurrentChoiceAndCancellingTurnsTheSwitchOff()
        {
            // The event is stored with a one-day reminder and an image, so both switches start on.
            var concert = Event("Concert", Now.AddDays(10), image: Png);
            concert.NotificationOffset = NotificationOffset.OneDay;
            var device = new Device(concert);
            device.Start();
            Do(() => Tap("Concert"));
            Do(() => Menu("Edit"));
            WaitForScreen<EditEventView>();
            var reminder = View<CompoundButton>(Resource.Id.edit_notification_on_off_switch);
            Assert.True(reminder.Checked);
            Assert.True(View<CompoundButton>(Resource.Id.background_image_choice_on_off_switch).Checked);

            Do(() => Tap("edit_notification_on_off_switch"));
            // Turning the on switch off opens no dialog.
            Assert.False(reminder.Checked);
            Assert.Null(AndroidHost.ShownDialog);
            Do(() => Tap("edit_notification_on_off_switch"));
            // Turning the switch on opens the picker with None marked, since the reminder was just
            // turned off; the picker lists six rows.
            Assert.Contains($"- {CoreStrings.NotificationNone} (selected)", Screen);
            Assert.Equal(6, Screen.Split('\n').Count(l => l.TrimStart().StartsWith("- ")));
            Do(() => Press(CoreStrings.Close));
            // Closing the picker without a choice leaves the switch off.
            Assert.False(reminder.Checked);

            Do(() => Tap("edit_notification_on_off_switch"));
            Do(() => Tap(CoreStrings.Notification10MinutesBefore));
            Assert.True(reminder.Checked);
            // Picking a row turns the switch on and shows the chosen reminder text.
            Assert.Contains($"TextView: {CoreStrings.Notification10MinutesBefore}", Screen);

            Do(() => Tap("edit_notification_on_off_switch"));
            Do(() => Tap("Save"));
            WaitForScreen<EventDetailView>();
            var stored = Assert.Single(device.Stored);
            // Turning the switch off before saving stores Disable, while the image is kept.
            Assert.Equal((NotificationOffset.Disable, Png), (stored.NotificationOffset, stored.ImageData));
        }

        [Fact]
        public void DeletingAsksFirstThenToastsClosesAndUpdatesTheList()
        {
            var device = new Device(Event("Dentist", Now.AddDays(5)), Event("Party", Now.AddDays(6)));
            device.Start();
            Do(() => Tap("Dentist"));
            WaitForScreen<EventDetailView>();

            Do(() => Menu("Delete"));
            Do(() => Press(CoreStrings.Cancel));
            // Cancelling the confirmation deletes nothing.
            Assert.Equal(2, device.Stored.Length);

            Do(() => Menu("Delete"));
            Do(() => Press(CoreStrings.Confirm));
            WaitForScreen<RootView>();
            // Confirming returns to the root, toasts the quoted title, and removes the event from
            // both the list and the file.
            Assert.Contains("\"Dentist\" deleted", AndroidHost.Toasts);
            Assert.DoesNotContain("Dentist", Screen);
            Assert.Equal("Party", Assert.Single(device.Stored).Title);
        }

        [Fact]
        public void AboutStartsMailAndBrowserIntentsAndClearsEventsAfterConfirmation()
        {
            var device = new Device(Event("Upcoming", Now.AddDays(5)), Event("Seen", Now.AddDays(-5), actioned: true));
            device.Start();
            Do(() => Menu("About"));
            WaitForScreen<AboutView>();
            Assert.Contains($"- {CoreStrings.AppVersion} 1.1.0", Screen);

            foreach (var item in new[] { CoreStrings.SendFeedback, CoreStrings.PleaseRateTheApp, CoreStrings.WebsiteLink, CoreStrings.FontData, CoreStrings.GoogleIcons })
            {
                Do(() => Tap(item));
            }
            // Each item starts a chooser intent, and the intent it wraps is read from ExtraIntent.
            var targets = AndroidHost.StartedIntents.Select(i => (Android.Content.Intent)i.GetParcelableExtra(Android.Content.Intent.ExtraIntent)).ToList();
            // Feedback opens a mailto intent with the subject passed as an extra.
            Assert.Equal($"mailto:{CoreStrings.FeedbackEmail}", targets[0].Data.ToString());
            Assert.Equal(CoreStrings.FeedbackEmailTitle, targets[0].GetStringExtra(Android.Content.Intent.ExtraSubject));
            Assert.Equal(new[] { CoreStrings.AndroidAppRatingUrl, CoreStrings.IoSIQuadatorUrl, "http://www.styleseven.com/php/get_product.php?product=Digital-7", "https://github.com/google/material-design-icons/" },
                targets.Skip(1).Select(t => t.Data.ToString()));

            Do(() => Tap(CoreStrings.ClearFutureEvents));
            Assert.Contains(CoreStrings.ConfirmClearFutureEvents, Screen);
            Do(() => Press(CoreStrings.Confirm));
            // The test waits until the file keeps only the actioned past event.
            WaitFor(() => device.Stored.Length == 1);
            Assert.Equal("Seen", device.Stored[0].Title);

            // The test returns to the about screen with no dialog showing before the next item is
            // tapped.
            WaitForScreen<AboutView>();
            Do(() => Tap(CoreStrings.ClearPastEvents));
            Do(() => Press(CoreStrings.Confirm));
            // Clearing past events then empties the file.
            WaitFor(() => device.Stored.Length == 0);
        }

        [Fact]
        public void AnAddedEventIsThereAfterTheAppRestarts()
        {
            var device = new Device();
            device.Start();
            Do(() => Tap("fab"));
            WaitForScreen<AddEventView>();
            Type("eventname", "Graduation");
            Do(() => Tap("eventdate"));
            Do(() => PickDate(Now.Year + 1, 6, 30));
            Do(() => Tap("eventtime"));
            Do(() => PickTime(14, 0));
            Do(() => Tap("Save"));
            WaitForScreen<RootView>();

            // Starting again from the launcher loads the list from the stored file.
            device.Start();
            Assert.Contains("- Graduation", Screen);
        }
    }
}
