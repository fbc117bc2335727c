/*
 * Shared base for event list screens. BindEvents sorts the events and keeps only those for the
 * future or the past list. BindViews asks each row to rebind. Selecting a row opens that event's
 * detail screen. The opening flag blocks a second open until Resume clears it, so derived screens
 * need to call Resume when they are shown again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels {
	public abstract class BaseEventListView : BaseViewModel {

		#region Fields
		private IMvxCommand eventItemSelectedCommand;
		private MvxObservableCollection<CompactEventViewModel> eventItemSource;
		bool timerRunning = true;
		bool opening;
		#endregion

		#region Constructor
		protected BaseEventListView()
		{
		}

		#endregion	
		#region Public Properties
		public IMvxCommand EventItemSelectedCommand
		{
			get
			{
				return eventItemSelectedCommand ?? (eventItemSelectedCommand = new MvxCommand<CompactEventViewModel>(EventItemSelected));
			}
		}

		public MvxObservableCollection<CompactEventViewModel> EventItemSource
		{
			get {
				return eventItemSource;
			}
			set {
				if (Equals(eventItemSource, value))
				{
					return;
				}

				eventItemSource = value;
				RaisePropertyChanged(() => EventItemSource);
			}
		}

		public string EmptyUpcomingEventItemSourceMessage
		{
			get
			{
				return Localisation.Strings.EmptyEventListMessage;
			}
		}

		public string EmptyPastEventItemSourceMessage
		{
			get {
				return Localisation.Strings.EmptyPastEventListMessage;
			}
		}

        public bool TimerRunning {
			get {
				return timerRunning;
			}

			set {
				if (timerRunning == value)
					return;
				
				timerRunning = value;
				RaisePropertyChanged(() => TimerRunning);
			}
		}

		#endregion
				#region Public Methods

		public void Resume()
		{
			opening = false;
		}

		#endregion
		#region Private Methods

		internal void BindEvents(EventBindingMode mode, EventItemModel[] events)
		{
			 // Sorts by remaining milliseconds, then by title. Two events both 3,600,000 ms away
			 // therefore appear in alphabetical order.
			 events = events.OrderBy(c => c.TotalMilliseconds).ThenBy(c=>c.Title).ToArray();

			// The Future list keeps upcoming events plus past events flagged AttentionRequired.
			// The Past list takes only past events without that flag. The two conditions are
			// complementary, so each event lands in exactly one list.
			MvxObservableCollection<CompactEventViewModel> items = new MvxObservableCollection<CompactEventViewModel>( events.Where(e => mode == EventBindingMode.Future && (!e.IsPastEvent || e.AttentionRequired) || mode == EventBindingMode.Past && (e.IsPastEvent && !e.AttentionRequired))
			                    				.Select(detail => new CompactEventViewModel(detail)).ToList());
			
			// A non-empty list gets a trailing placeholder row that holds no event. An empty list
			// stays empty so the view can show its empty message.
			if (items.Any())
            {
				items.Add(new CompactEventViewModel(null) { IsDummy = true});
			}

			EventItemSource = items;
		}

		internal Task BindViews()
		{
			// Nothing to refresh when there is no list or it has no rows.
			if (EventItemSource == null || EventItemSource.Count == 0)
            {
				return Task.FromResult(0);
			}

			foreach(var source in EventItemSource)
			{
				source.ReBind();
			}

			return Task.FromResult(0);
		}

		private void EventItemSelected(CompactEventViewModel eventViewModel)
        {

            // The placeholder row carries no event, so it is checked before its Id is read.
            if (eventViewModel.IsDummy)
            {
                return;
            }

			// Ignores further taps while a detail screen is opening; Resume resets the flag.
			if (opening){
				return;
			}
			opening = true;
			ShowViewModel<EventDetailViewModel>(new Dictionary<string, string>{{"Id", eventViewModel.Id}});
		}
		#endregion


        


	}
}
