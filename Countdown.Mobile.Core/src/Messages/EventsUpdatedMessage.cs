using Countdown.Mobile.Core.Models;
using MvvmCross.Plugins.Messenger;

namespace Countdown.Mobile.Core.Messages
{
    /// <summary>
    /// Published after the stored events change; carries every event, not only the changed one.
    /// </summary>
    public class EventsUpdatedMessage : MvxMessage
    {
        public EventsUpdatedMessage(object sender) : base(sender)
        {
        }

        public EventItemModel[] Events { get; set; }
    }
}
