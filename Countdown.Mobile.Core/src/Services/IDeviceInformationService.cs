/*
 * Read-only strings for the platform name, the app rating URL and the website page.
 */
namespace Countdown.Mobile.Core.Services
{
    public interface IDeviceInformationService
    {
        string Platform { get; }
        string AppRatingUrl { get; }
        string WebsitePage { get; }
    }
}
