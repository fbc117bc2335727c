/*
 * Checks an EventItemModel's time arithmetic against the fixed clock: whether it is past, the
 * remaining or elapsed duration, the total spans, the weekday count, the reminder instant, and
 * behaviour across a London daylight-saving change. Items come from TestApp.Item, which hands them
 * the test's clock directly, so moving app.Clock.Now changes the results of an item that is
 * already built.
 */
using Countdown.Mobile.Core.Enumerations;
using NodaTime;
using Xunit;

namespace Countdown.Mobile.Core.Tests
{
    public class EventTimingTests
    {
        private readonly TestApp app = new TestApp();

        [Fact]
        public void AnEventIsUpcomingUntilItsMomentThenPastAndNeedsAttention()
        {
            // The clock starts at 4 January 2027 12:00 UTC and London is on UTC+0 in January, so
            // the item is exactly one day away.
            var item = app.Item("Launch", 2027, 1, 5, 12);
            Assert.False(item.IsPastEvent);
            Assert.False(item.AttentionRequired);
            Assert.Equal(Duration.FromDays(1), item.ToDuration());

            // At the very moment of the event it already counts as past.
            app.Clock.Now = Instant.FromUtc(2027, 1, 5, 12, 0);
            Assert.True(item.IsPastEvent);
            Assert.True(item.AttentionRequired);

            app.Clock.Now = Instant.FromUtc(2027, 1, 5, 15, 30);
            // After the event, ToDuration measures the time since it: 3 hours 30 minutes is 210
            // minutes.
            Assert.Equal(Duration.FromMinutes(210), item.ToDuration());
        }

        [Fact]
        public void TotalsMeasureTheWholeSpanAndWeekDaysSkipWeekends()
        {
            // Monday 4 January 12:00 to Monday 18 January 12:00.
            var item = app.Item("Two weeks", 2027, 1, 18);

            Assert.Equal(2.0, item.TotalWeeks, 6);
            // Years and months use average lengths, 365.25 days and a twelfth of that, compared to
            // six decimal places.
            Assert.Equal(14 / 365.25, item.TotalYears, 6);
            Assert.Equal(14 / (365.25 / 12), item.TotalMonths, 6);
            // Weekdays count the start day but not the end day: the two weeks give Monday to
            // Friday twice, and Monday 18 is left out.
            Assert.Equal(10, item.TotalWeekDays);
            Assert.Equal(14, item.TotalDays);
            Assert.Equal(336, item.TotalHours);
            Assert.Equal(20160, item.TotalMinutes);
            Assert.Equal(1209600, item.TotalSeconds);
            Assert.Equal(1209600000, item.TotalMilliseconds);

            // Friday to the next Tuesday: Friday and Monday.
            app.Clock.Now = Instant.FromUtc(2027, 1, 22, 9, 0);
            Assert.Equal(2, app.Item("Tuesday", 2027, 1, 26).TotalWeekDays);
        }

        [Theory]
        [InlineData(NotificationOffset.Disable, 12, 0, 18)]
        [InlineData(NotificationOffset.AtTimeOfEvent, 12, 0, 18)]
        [InlineData(NotificationOffset.TenMinutes, 11, 50, 18)]
        [InlineData(NotificationOffset.ThirtyMinutes, 11, 30, 18)]
        [InlineData(NotificationOffset.OneHour, 11, 0, 18)]
        [InlineData(NotificationOffset.OneDay, 12, 0, 17)]
        public void TheReminderFiresTheOffsetBeforeTheEventInUtc(NotificationOffset offset, int hour, int minute, int day)
        {
            // An 18 January 12:00 London event is 12:00 UTC, and each offset is taken off that:
            // OneDay gives the 17th, and Disable gives the event time itself.
            var time = app.Item("Reminder", 2027, 1, 18, offset: offset).NotificationTime();
            Assert.Equal(new LocalDateTime(2027, 1, day, hour, minute), time);
        }

        [Fact]
        public void AZonedEventCountsAcrossTheDaylightSavingChange()
        {
            // London moves to summer time at 01:00 UTC on 28 March 2027.
            app.Clock.Now = Instant.FromUtc(2027, 3, 27, 12, 0);
            var item = app.Item("Spring", 2027, 3, 28);

            // 12:00 on 28 March falls in summer time, which is 11:00 UTC, so only 23 hours lie
            // ahead of the noon UTC clock.
            Assert.Equal(Duration.FromHours(23), item.ToDuration());
            Assert.Equal(new LocalDateTime(2027, 3, 28, 11, 0), item.NotificationTime());
            // The offset text comes from the fixed "(UTC+00:00)" that TestApp.Item passes in, not
            // from the offset in force on the day.
            Assert.Equal("Sunday 28 March 2027 12:00 London (UTC+00:00)", item.ToString());

            // 01:00 does not exist that night, so it moves on to 02:00 summer time.
            Assert.Equal(new LocalDateTime(2027, 3, 28, 1, 0), app.Item("Gap", 2027, 3, 28, 1).NotificationTime());
        }
    }
}
