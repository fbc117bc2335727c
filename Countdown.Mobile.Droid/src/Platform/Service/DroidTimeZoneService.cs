/*
 * Reports the device's time zone id and display name, taken from the default calendar.
 */
using Countdown.Mobile.Core.Services;
using Java.Util;

namespace Countdown.Mobile.Droid.Platform.Service
{
    public class DroidTimeZoneService : IApplicationTimeZone
    {
        private readonly TimeZone timeZone;

        public DroidTimeZoneService()
        {
            // The zone is captured once, here at construction, so an existing instance does not
            // see a later change of device time zone.
            var calendar = Calendar.Instance;
            timeZone = calendar.TimeZone;
        }

        public string TimeZoneId
        {
            get
            {
                return timeZone.ID;
            }
        }

        public string DisplayName
        {
            get
            {
                return timeZone.DisplayName;
            }
        }
    }
}
