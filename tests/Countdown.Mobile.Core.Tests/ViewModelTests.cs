/*
 * Runs the core view models without any views. TestApp.Show builds each one, and its requests go
 * to the recording Platform and the in-memory store. The tests cover form validation, saving
 * through the add form, and the split current and past lists on the root. They also cover the
 * detail's property notifications after a delayed load, the about items with their confirmation
 * hook, and the reminder picker. Callbacks a view would supply, such as ToastAction and
 * ClearEventsConfirmation, are set to lists or locals that the asserts then read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using NodaTime;
using Xunit;

namespace Countdown.Mobile.Core.Tests
{
    public class ViewModelTests
    {
        private readonly TestApp app = new TestApp();

        [Fact]
        public void AnEmptyFormGivesATitleDateAndTimeMessage()
        {
            var add = app.Show<AddEventViewModel>();
            add.BeginSaveEvent();

            // The title may carry the same message more than once, so only its distinct values are
            // compared.
            Assert.Equal(new[] { Strings.TitleEmpty }, add.ErrorMessages["EventTitle"].Distinct());
            Assert.Equal(new[] { Strings.DateEmpty }, add.ErrorMessages["EventDate"]);
            Assert.Equal(new[] { Strings.TimeEmpty }, add.ErrorMessages["EventTime"]);

            add.EventTitle = "Holiday";
            add.SetDate(2027, 8, 1);
            add.SetTime(9, 30);
            add.BeginSaveEvent();
            // Once title, date and time are set, every key is gone from ErrorMessages, not just
            // emptied.
            Assert.Empty(add.ErrorMessages);
        }

        [Fact]
        public async Task AddingAnEventStoresItInTheDefaultZoneAndTheRootToastsItsCutTitle()
        {
            var root = app.Show<RootViewModel>();
            var toasts = new List<string>();
            // The root is shown first so that its ToastAction receives the toast raised when the
            // add form saves.
            root.ToastAction = toasts.Add;

            var add = app.Show<AddEventViewModel>();
            add.EventTitle = "A very long event title here";
            add.SetDate(2027, 8, 1);
            add.SetTime(9, 30);
            add.BeginSaveEvent();

            var stored = Assert.Single(await app.Events.LoadEvents());
            // The form was never given a zone, so the event is stored in the platform's zone,
            // Europe/Brussels.
            Assert.Equal("Europe/Brussels", stored.TimeZoneId);
            // The toast keeps the first 17 characters of the title, "A very long event", and adds
            // an ellipsis.
            Assert.Equal(new[] { "A very long event..." }, toasts);
            Assert.Same(add, Assert.Single(app.Platform.Closed));
            // The count is one saved event plus the trailing dummy row.
            Assert.Equal(2, root.FutureEventsViewModel.EventItemSource.Count);
        }

        [Fact]
        public async Task ARecurringEventInThePastIsRefusedOnTheDate()
        {
            // An id with no tzdb entry makes the form fall back to Europe/London.
            app.Platform.TimeZoneId = "Nowhere/Unknown";
            var add = app.Show<AddEventViewModel>();
            Assert.Equal("Europe/London", add.DefaultTimeZone.Id);
            add.EventTitle = "Birthday";
            add.SetDate(2026, 8, 1);
            add.SetTime(9, 30);
            add.Recurring = true;
            add.BeginSaveEvent();

            // The refusal is reported against the date field, and nothing reaches the store.
            Assert.Equal(new[] { Strings.DateCanNotBePastIfRecurring }, add.ErrorMessages["EventDate"]);
            Assert.Empty(await app.Events.LoadEvents());
        }

        [Fact]
        public async Task TheListsSplitIntoCurrentAndPastInOrderWithATrailingDummyRow()
        {
            await app.Events.SaveEvent(TestApp.Event("Later", 2027, 3, 1));
            await app.Events.SaveEvent(TestApp.Event("B soon", 2027, 2, 1));
            await app.Events.SaveEvent(TestApp.Event("A soon", 2027, 2, 1));
            // Overdue lies before the 4 January clock and is not actioned, so it stays in the
            // current list; Seen is actioned and goes to the past list.
            await app.Events.SaveEvent(TestApp.Event("Overdue", 2027, 1, 1));
            var seen = TestApp.Event("Seen", 2026, 12, 1);
            seen.Actioned = true;
            await app.Events.SaveEvent(seen);

            var root = app.Show<RootViewModel>();
            root.BindEventDetails();

            var current = root.FutureEventsViewModel.EventItemSource;
            // Overdue comes first, events at the same moment are ordered by title, and each list
            // ends with an empty dummy row.
            Assert.Equal(new[] { "Overdue", "A soon", "B soon", "Later", "" }, current.Select(e => e.EventTitle));
            Assert.True(current.Last().IsDummy);
            // An overdue event shows all zeros; days are padded to three digits and the other
            // fields to two.
            Assert.Equal(new[] { "000", "00", "00", "00" }, new[] { current[0].Days, current[0].Hours, current[0].Minutes, current[0].Seconds });
            // From 4 January 12:00 to 1 February 12:00 is 28 days, shown as 028.
            Assert.Equal("028", current[1].Days);
            Assert.Equal(new[] { "Seen", "" }, root.PastEventsViewModel.EventItemSource.Select(e => e.EventTitle));

            // Opening the overdue event actions it, and both lists follow.
            app.Show<EventDetailViewModel>(new Dictionary<string, string> { { "Id", current[0].Id } });
            // The root's past list already includes Overdue after the detail opened it, without
            // the test reloading anything.
            Assert.Equal(new[] { "Overdue", "Seen", "" }, root.PastEventsViewModel.EventItemSource.Select(e => e.EventTitle));
        }

        [Fact]
        public async Task TheDetailTellsTheViewEveryValueOfTheEventOnceItHasLoaded()
        {
            var trip = TestApp.Event("Trip", 2027, 3, 1, recurring: true);
            trip.Id = "trip";
            trip.ImageData = "image";
            // The event is written straight into the store's file as JSON, without going through
            // SaveEvent.
            app.Files.Files["events.json"] = Newtonsoft.Json.JsonConvert.SerializeObject(new[] { trip });
            var reading = new TaskCompletionSource<bool>();
            // Reads now wait on this unfinished task, so the detail cannot finish loading before
            // the PropertyChanged handler below is attached.
            app.Files.Reading = reading.Task;
            var detail = app.Show<EventDetailViewModel>(new Dictionary<string, string> { { "Id", "trip" } });
            var raised = new HashSet<string>();
            detail.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);

            // Releasing the read lets the load finish, and IsBusy is then polled for up to about
            // five seconds.
            reading.SetResult(true);
            for (var waited = 0; detail.IsBusy && waited < 50; waited++)
            {
                await Task.Delay(100);
            }
            // Every listed property must have been raised at least once; others may be raised too.
            Assert.Superset(new HashSet<string> { "EventTitle", "Recurring", "Colour", "HasImage", "ImageData" }, raised);
        }

        [Fact]
        public async Task TheAboutItemsStartMailAndBrowserAndClearEventsAfterConfirmation()
        {
            await app.Events.SaveEvent(TestApp.Event("Upcoming", 2027, 2, 1));
            await app.Events.SaveEvent(TestApp.Event("Past", 2026, 2, 1));
            var about = app.Show<AboutViewModel>();
            string question = null;
            System.Action confirm = null;
            // The hook receives the question and the action to run on confirmation, and keeping
            // both lets the test confirm by hand. Each request overwrites them, so after the loop
            // they hold the last one.
            about.ClearEventsConfirmation = (text, action) => { question = text; confirm = action; };

            Assert.Equal(new[] { Strings.AboutTheApp, Strings.Attribution, Strings.Data }, about.ItemSource.Select(g => g.Title));
            var sameTitle = new Group<AboutItemDto>(Strings.Data, about.ItemSource[2].Items);
            // Whatever the answer, a list search and a hash set lookup must give the same one,
            // which needs the group's Equals and GetHashCode to agree.
            Assert.Equal(about.ItemSource.Contains(sameTitle), new HashSet<Group<AboutItemDto>>(about.ItemSource).Contains(sameTitle));
            Assert.False(new Group<AboutItemDto>().HasItems);
            Assert.Empty(new Group<AboutItemDto>());
            var items = about.ItemSource.SelectMany(g => g.Items).ToList();
            Assert.Equal($"{Strings.AppVersion} {ApplicationConstants.AssemblyVersion}", items[0].Text);
            foreach (var item in items)
            {
                // Each item is selected in turn: items that open mail or a page add to
                // Platform.Started, and the clear item asks for confirmation.
                about.AboutItemSelected(item);
            }
            Assert.Equal(new[] { $"mailto:{Strings.FeedbackEmail}?{Strings.FeedbackEmailTitle}", "https://example.com/rate", "https://example.com/site",
                "http://www.styleseven.com/php/get_product.php?product=Digital-7", "https://github.com/google/material-design-icons/" }, app.Platform.Started);

            // The captured question is the clear-past confirmation, so running confirm clears past
            // events.
            Assert.Equal(Strings.ConfirmClearPastEvents, question);
            confirm();
            // The clear runs after a short delay on another thread and is done when IsBusy drops.
            for (var waited = 0; about.IsBusy && waited < 100; waited++)
            {
                await Task.Delay(100);
            }
            // Only the past one-off was removed.
            Assert.Equal(new[] { "Upcoming" }, (await app.Events.LoadEvents()).Select(e => e.Title));
        }

        [Fact]
        public void ChoosingAReminderRowMarksItAndHandsItOn()
        {
            var picker = app.Show<EventNotificationViewModel>(new Dictionary<string, string> { { "currentType", "OneHour" } });
            EventNotificationType chosen = null;
            picker.NotificationSelectedAction = type => chosen = type;
            // The currentType parameter arrives as the enum name in text, and the matching row
            // starts selected.
            Assert.Equal(NotificationOffset.OneHour, picker.ItemSource.Single(i => i.IsSelected).NotificationOffset);

            // Row index 2 is the ten-minute reminder.
            picker.ItemSource[2].SelectNotificationTypeCommand.Execute();

            Assert.Equal(NotificationOffset.TenMinutes, chosen.NotificationOffset);
            // Exactly one row stays selected after the change.
            Assert.Equal(NotificationOffset.TenMinutes, picker.ItemSource.Single(i => i.IsSelected).NotificationOffset);
        }
    }
}
