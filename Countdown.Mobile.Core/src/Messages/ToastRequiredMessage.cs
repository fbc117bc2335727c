using Countdown.Mobile.Core.Enumerations;
using MvvmCross.Plugins.Messenger;

namespace Countdown.Mobile.Core.Messages
{
    /// <summary>
    /// Asks the screen that handles ToastType to show Message briefly.
    /// </summary>
    public class ToastRequiredMessage : MvxMessage
    {
        public ToastRequiredMessage(object sender) : base(sender)
        {
        }

        public string Message { get; set; }

        public ToastType ToastType { get; set; }
    }
}
