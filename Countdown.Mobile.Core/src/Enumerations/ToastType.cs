/*
 * Toast message kinds with the explicit values 0, 2 and 3; no member uses 1.
 */
namespace Countdown.Mobile.Core.Enumerations
{
    public enum ToastType
    {
        EventActioned = 0,
        NewEventAdded = 2,
        EventDeleted = 3
    }
}
