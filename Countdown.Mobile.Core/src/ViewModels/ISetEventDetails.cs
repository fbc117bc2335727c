/*
 * Contract for editing an event's details. The title can be set directly. The date, the time and
 * their year, month, day, hour and minute parts are read-only here, and SetDate, SetTime and
 * SetTimeZone are the only setters the interface offers.
 */
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;

namespace Countdown.Mobile.Core.ViewModels
{
    public interface ISetEventDetails
    {
        string EventTitle { get; set; }
        string EventDate { get; }
        string EventTime { get; }
        int Year { get; }
        int Month { get; }
        int Hour { get; }
        int Day { get; }
        int Minute { get; }

        void SetDate(int year, int month, int day);
        void SetTime(int hour, int minute);
        void SetTimeZone(ZoneViewModelDto zone);
    }
}
