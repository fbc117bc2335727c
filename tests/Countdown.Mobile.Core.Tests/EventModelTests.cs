/*
 * Drives the event store through IEventModel, using a fresh TestApp's in-memory file store and
 * fixed clock. It checks saving, replacing, refusing, deleting, clearing and actioning events, and
 * reading them back through a second model. Each test gets its own TestApp, so the store starts
 * empty and the clock starts at 4 January 2027 12:00 UTC. Tests that need a later time set
 * app.Clock.Now between calls. Messenger subscriptions collect the EventsUpdatedMessage and
 * ToastRequiredMessage values the model publishes, so the asserts can count and read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Messages;
using Countdown.Mobile.Core.Models;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using NodaTime;
using Xunit;

namespace Countdown.Mobile.Core.Tests
{
    public class EventModelTests
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test builds its own container,
        /// store and clock here.
        /// </summary>
        private readonly TestApp app = new TestApp();

        [Fact]
        public async Task SaveGivesANewEventAnIdAndReplacesAnEventWithTheSameId()
        {
            var updates = new List<EventsUpdatedMessage>();
            // One message is expected per save, each carrying the whole list as it stands after
            // that save.
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<EventsUpdatedMessage>(updates.Add);

            var first = TestApp.Event("First", 2027, 2, 1);
            Assert.Equal(SaveEventSatus.Saved, await app.Events.SaveEvent(first));
            Assert.False(string.IsNullOrEmpty(first.Id));

            var renamed = TestApp.Event("Renamed", 2027, 3, 1);
            // Giving the new DTO the first one's Id makes this save a replacement: the list keeps
            // two events, Renamed in First's place, and GetEvent then returns the March date.
            renamed.Id = first.Id;
            await app.Events.SaveEvent(renamed);
            await app.Events.SaveEvent(TestApp.Event("Second", 2027, 4, 1));

            var events = await app.Events.LoadEvents();
            Assert.Equal(new[] { "Renamed", "Second" }, events.Select(e => e.Title));
            Assert.Equal(3, (await app.Events.GetEvent(first.Id)).Month);
            // Three saves raised three updates; the last lists only two events because the
            // replacement did not add one.
            Assert.Equal(3, updates.Count);
            Assert.Equal(2, updates.Last().Events.Length);
            // The messenger's subscription lives only while its token is reachable, so the token
            // is kept alive until the asserts have run.
            GC.KeepAlive(token);
        }

        [Fact]
        public async Task ARecurringEventThatIsNotInTheFutureIsRefused()
        {
            // With the clock at 4 January 2027, a recurring event on 1 June 2026 is refused, while
            // a one-off on the same date is saved as a past event; only the two saved events reach
            // the store.
            Assert.Equal(SaveEventSatus.FailedPastRecurring, await app.Events.SaveEvent(TestApp.Event("Birthday", 2026, 6, 1, recurring: true)));
            Assert.Equal(SaveEventSatus.Saved, await app.Events.SaveEvent(TestApp.Event("Concert", 2026, 6, 1)));
            Assert.Equal(SaveEventSatus.Saved, await app.Events.SaveEvent(TestApp.Event("Birthday", 2027, 6, 1, recurring: true)));
            Assert.Equal(2, (await app.Events.LoadEvents()).Length);
        }

        [Fact]
        public async Task DeleteRemovesTheEventAndAsksForADeletedToast()
        {
            var toasts = new List<ToastRequiredMessage>();
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<ToastRequiredMessage>(toasts.Add);
            var dto = TestApp.Event("Dentist", 2027, 2, 1);
            await app.Events.SaveEvent(dto);

            await app.Events.DeleteEvent(dto.Id);

            Assert.Empty(await app.Events.LoadEvents());
            // Exactly one toast arrives: the delete asks for it, the earlier save does not.
            var toast = Assert.Single(toasts);
            Assert.Equal(ToastType.EventDeleted, toast.ToastType);
            Assert.Contains("Dentist", toast.Message);
            GC.KeepAlive(token);
        }

        [Fact]
        public async Task ClearFutureTakesUpcomingAndRecurringEventsAndClearPastTakesPastOneOffs()
        {
            await app.Events.SaveEvent(TestApp.Event("Upcoming", 2027, 2, 1));
            await app.Events.SaveEvent(TestApp.Event("Past", 2026, 2, 1));
            await app.Events.SaveEvent(TestApp.Event("Yearly", 2027, 1, 10, recurring: true));
            // The clock moves after saving, so at 20 January the Yearly date of 10 January has
            // gone by and Past is past, while Upcoming is still ahead.
            app.Clock.Now = Instant.FromUtc(2027, 1, 20, 0, 0);

            // ClearFutureEvents removes Upcoming and also Yearly, although its date has passed,
            // because it recurs; the past one-off is left.
            await app.Events.ClearFutureEvents();
            Assert.Equal(new[] { "Past" }, (await app.Events.LoadEvents()).Select(e => e.Title));

            await app.Events.SaveEvent(TestApp.Event("Upcoming", 2027, 2, 1));
            // ClearPastEvents then removes only the past one-off, leaving the re-added upcoming
            // event.
            await app.Events.ClearPastEvents();
            Assert.Equal(new[] { "Upcoming" }, (await app.Events.LoadEvents()).Select(e => e.Title));
        }

        [Fact]
        public async Task ActioningMovesARecurringEventOnByYearsAndMarksAOneOffAsSeen()
        {
            await app.Events.SaveEvent(TestApp.Event("Anniversary", 2027, 1, 10, recurring: true));
            await app.Events.SaveEvent(TestApp.Event("Exam", 2027, 1, 10));
            // At 1 March 2029 both 10 January 2027 events are past and not yet actioned, so both
            // need attention.
            app.Clock.Now = Instant.FromUtc(2029, 3, 1, 0, 0);

            foreach (var item in await app.Events.LoadEvents())
            {
                Assert.True(item.AttentionRequired);
                await app.Events.ActionEvent(item);
            }

            var events = (await app.Events.LoadEvents()).ToDictionary(e => e.Title);
            // The recurring date steps on a year at a time: 10 January 2028 and 2029 are both
            // before 1 March 2029, so it lands on 2030, the first one still ahead.
            Assert.Equal(2030, events["Anniversary"].Year);
            Assert.False(events["Anniversary"].IsPastEvent);
            // The one-off keeps its date and stays past, but actioning it clears its need for
            // attention.
            Assert.Equal(2027, events["Exam"].Year);
            Assert.True(events["Exam"].IsPastEvent);
            Assert.False(events["Exam"].AttentionRequired);
        }

        [Fact]
        public async Task WhatIsWrittenIsReadBackByANewModel()
        {
            var dto = TestApp.Event("Wedding", 2027, 9, 18, recurring: true, zone: "America/New_York", offset: NotificationOffset.OneDay);
            dto.Colour = EventColour.MD_Teal_500_009688;
            dto.ImageData = "aW1hZ2U=";
            await app.Events.SaveEvent(dto);

            // A second EventModel from the container reads the same in-memory file, so every value
            // checked below went through the serialised form.
            var fresh = Mvx.IocConstruct<EventModel>();
            var item = Assert.Single(await fresh.LoadEvents());
            // Hour is 12 because TestApp.Event always sets it; zone, recurrence, colour, image
            // text and reminder offset are all read back as saved.
            Assert.Equal(("Wedding", 2027, 9, 18, 12), (item.FullTitle, item.Year, item.Month, item.Day, item.Hour));
            Assert.Equal(("America/New_York", true, EventColour.MD_Teal_500_009688), (item.TimeZoneId, item.IsRecurring, item.Colour));
            Assert.Equal(("aW1hZ2U=", NotificationOffset.OneDay), (item.ImageData, item.NotificationOffset));
        }
    }
}
