/*
 * Supplies the current instant from NodaTime's system clock, for code that depends on IClock.
 */
namespace Countdown.Mobile.Core.Services
{
    using NodaTime;
    public class ClockService : IClock
    {
        public Instant GetCurrentInstant() => SystemClock.Instance.GetCurrentInstant();
    }
}
