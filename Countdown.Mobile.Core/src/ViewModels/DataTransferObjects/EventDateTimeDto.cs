/*
 * Holds an event's date and time parts, with flags saying which of the two has been chosen.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    public class EventDateTimeDto
    {
        public bool IsDateSet { get; set; }
        public bool IsTimeSet { get; set; }
        /// <summary>
        /// Each part starts at -1, meaning it has not been set yet.
        /// </summary>
        public int Year { get; set; } = -1;
        public int Month { get; set; } = -1;
        public int Day { get; set; } = -1;
        public int Hour { get; set; } = -1;
        public int Minute { get; set; } = -1;
    }
}
