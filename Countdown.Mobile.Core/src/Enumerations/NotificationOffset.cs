/*
 * Choices for how long before an event a notification fires, or none at all.
 */
namespace Countdown.Mobile.Core.Enumerations
{
    public enum NotificationOffset
    {
        Disable,
        AtTimeOfEvent,
        TenMinutes,
        ThirtyMinutes,
        OneHour,
        OneDay
    }
}
