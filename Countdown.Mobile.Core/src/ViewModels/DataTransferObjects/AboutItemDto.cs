/*
 * Carries one entry for an about list: its display text, whether it has an action, and its item
 * kind.
 */
using Countdown.Mobile.Core.Enumerations;

namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    public class AboutItemDto
    {
        public string Text { get; set; }

        public bool HasAction { get; set; }

        public AboutItemType ItemType { get; set; }
    }
}
