/*
 * Supplies fixed platform facts to shared code: the platform name "Android", plus the rating and
 * website addresses read from localised strings.
 */
using Countdown.Mobile.Core.Services;
using Countdown.Mobile.Droid.Platform.Service;
using Countdown.Mobile.Core.Localisation;

namespace Countdown.Mobile.Droid.Platform.Service
{
    public class DeviceInformationService : IDeviceInformationService
    {
        public string Platform
        {
            get
            {
                return "Android";
            }
        }

        public string AppRatingUrl
        {
            get
            {
                return Strings.AndroidAppRatingUrl;
            }
        }

        public string WebsitePage
        {
            get
            {
                // Returns Strings.IoSIQuadatorUrl as the website page on this platform as well.
                return Strings.IoSIQuadatorUrl;
            }
        }
    }
}
