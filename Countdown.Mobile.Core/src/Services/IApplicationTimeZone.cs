/*
 * Exposes the app's time zone identifier and its display name as strings.
 */
namespace Countdown.Mobile.Core.Services
{
    public interface IApplicationTimeZone
    {
        string TimeZoneId { get; }
        string DisplayName { get; }
    }
}
