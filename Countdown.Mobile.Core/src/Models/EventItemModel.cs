using System.Globalization;
using System.Linq;
using Countdown.Mobile.Core.Enumerations;
using NodaTime;

namespace Countdown.Mobile.Core.Models
{
    /// <summary>
    /// One event: its local date and time in its zone. Now is read from Clock, so the countdown
    /// values are the time left before the event, or the time since it once it has come.
    /// </summary>
    public class EventItemModel : BaseModel
    {
        public EventItemModel(string id, string title, int year, int month, int day, int hour, int minute, string timeZoneId, string timeZoneValue, string timeZoneDescription, EventColour colour, string imageData, bool isRecurring, bool actioned, string fullTitle, NotificationOffset notificationOffset)
        {
            Id = id;
            Title = title;
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
            TimeZoneId = timeZoneId;
            TimeZoneValue = timeZoneValue;
            TimeZoneDescription = timeZoneDescription;
            Colour = colour;
            ImageData = imageData;
            IsRecurring = isRecurring;
            Actioned = actioned;
            FullTitle = fullTitle;
            NotificationOffset = notificationOffset;
        }

        public string Id { get; }
        public string Title { get; }
        public string FullTitle { get; }
        public int Year { get; }
        public int Month { get; }
        public int Day { get; }
        public int Hour { get; }
        public int Minute { get; }
        public string TimeZoneId { get; }
        public string TimeZoneValue { get; }
        public string TimeZoneDescription { get; }
        public EventColour Colour { get; }
        public string ImageData { get; }
        public bool IsRecurring { get; }
        public bool Actioned { get; }
        public NotificationOffset NotificationOffset { get; }

        /// <summary>
        /// A local time that the zone skips (a daylight-saving gap) moves forward by the gap.
        /// </summary>
        public ZonedDateTime EventTime
            => new LocalDateTime(Year, Month, Day, Hour, Minute).InZoneLeniently(DateTimeZoneProviders.Tzdb.GetZoneOrNull(TimeZoneId ?? string.Empty) ?? DateTimeZone.Utc);

        public bool IsPastEvent => Clock.GetCurrentInstant() >= EventTime.ToInstant();

        /// <summary>
        /// A past event that has not been opened since it fell due.
        /// </summary>
        public bool AttentionRequired => IsPastEvent && !Actioned;

        public Duration ToDuration()
        {
            var now = Clock.GetCurrentInstant();
            var eventInstant = EventTime.ToInstant();
            return now >= eventInstant ? now - eventInstant : eventInstant - now;
        }

        public double TotalYears => ToDuration().TotalDays / 365.25;
        public double TotalMonths => ToDuration().TotalDays / (365.25 / 12);
        public double TotalWeeks => ToDuration().TotalDays / 7;
        public long TotalDays => (long)ToDuration().TotalDays;
        public long TotalHours => (long)ToDuration().TotalHours;
        public long TotalMinutes => (long)ToDuration().TotalMinutes;
        public long TotalSeconds => (long)ToDuration().TotalSeconds;
        public long TotalMilliseconds => (long)ToDuration().TotalMilliseconds;

        /// <summary>
        /// Monday to Friday dates from the earlier of now and the event up to, not including, the
        /// later one, both taken in the event's zone.
        /// </summary>
        public int TotalWeekDays
        {
            get
            {
                var eventTime = EventTime;
                var eventDate = eventTime.Date;
                var today = Clock.GetCurrentInstant().InZone(eventTime.Zone).Date;
                var start = today < eventDate ? today : eventDate;
                var end = today < eventDate ? eventDate : today;

                var fullWeeks = Period.Between(start, end, PeriodUnits.Days).Days / 7;
                var count = fullWeeks * 5;
                for (var date = start.PlusWeeks(fullWeeks); date < end; date = date.PlusDays(1))
                {
                    if (date.DayOfWeek != IsoDayOfWeek.Saturday && date.DayOfWeek != IsoDayOfWeek.Sunday)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// The UTC date and time the reminder fires: the event less its offset.
        /// </summary>
        public LocalDateTime NotificationTime()
        {
            Duration offset;
            switch (NotificationOffset)
            {
                case NotificationOffset.TenMinutes:
                    offset = Duration.FromMinutes(10);
                    break;
                case NotificationOffset.ThirtyMinutes:
                    offset = Duration.FromMinutes(30);
                    break;
                case NotificationOffset.OneHour:
                    offset = Duration.FromHours(1);
                    break;
                case NotificationOffset.OneDay:
                    offset = Duration.FromDays(1);
                    break;
                default:
                    offset = Duration.Zero;
                    break;
            }
            return (EventTime.ToInstant() - offset).InUtc().LocalDateTime;
        }

        /// <summary>
        /// The event's date, time and zone, e.g. "Sunday 28 March 2027 12:00 London (UTC+00:00)".
        /// </summary>
        public override string ToString()
        {
            var date = EventTime.LocalDateTime.ToString("dddd d MMMM yyyy HH:mm", CultureInfo.InvariantCulture);
            return string.Join(" ", new[] { date, TimeZoneValue, TimeZoneDescription }.Where(part => !string.IsNullOrEmpty(part)));
        }
    }
}
