/*
 * Holds an immutable year, month, day, hour and minute for an alarm, all set together through the
 * constructor with no range checks.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    public struct AlarmSettings
    {
        public AlarmSettings(int year, int month, int day, int hour, int minute)
        {
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
        }

        public int Year { get; }
        public int Month { get; }
        public int Day { get; }
        public int Hour { get; }
        public int Minute { get; }
    }
}
