/*
 * The outcomes an event save can report. Saved is 0, the default value.
 */
namespace Countdown.Mobile.Core.Enumerations
{
    public enum SaveEventSatus
    {
        Saved,
        Failed,
        FailedPastRecurring
    }
}
