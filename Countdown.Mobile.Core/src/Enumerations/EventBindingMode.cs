/*
 * Two event modes, Future and Past, which take the implicit values 0 and 1 in that order.
 */
using System.ComponentModel;

namespace Countdown.Mobile.Core.Enumerations
{
    public enum EventBindingMode
    {
        [Description("For events before to the currrent date")]
        Future,
        [Description("For events on or after the current date")]
        Past
    }
}
