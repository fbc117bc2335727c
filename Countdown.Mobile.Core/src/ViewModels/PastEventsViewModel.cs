/*
 * Lists past events: Init starts an empty collection, and BindEvents passes the events to the base
 * class's BindEvents in Past mode.
 */
using MvvmCross.Core.ViewModels;

using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Enumerations;

namespace Countdown.Mobile.Core.ViewModels
{
    public class PastEventsViewModel : BaseEventListView
	{
		public override string Title
		{
			get
			{
                // The title is always empty.
                return string.Empty;
			}
		}

        public void Init()
        {
            EventItemSource = new MvxObservableCollection<CompactEventViewModel>();
        }

        public void BindEvents(EventItemModel[] events)
        {
            BindEvents(EventBindingMode.Past, events);
        }
    }
}
