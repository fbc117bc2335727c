/*
 * Backs the main screen, which holds one view model for past events and one for future events.
 * Init builds the child view models if needed, subscribes to messenger messages and loads the
 * events. It then binds the same event list into both children before either one builds its views.
 * Later EventsUpdatedMessage messages rebind both children with the new list. ToastRequiredMessage
 * messages for newly added events are shortened and passed to ToastAction, and the two commands
 * open the add-event and about screens.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Messages;
using Countdown.Mobile.Core.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace Countdown.Mobile.Core.ViewModels
{
    public class RootViewModel : BaseViewModel
    {
        private readonly IEventModel eventModel;

        /// <summary>
        /// The subscription tokens are kept in fields because the MvvmCross messenger's default
        /// subscriptions are weak and end once their token is collected.
        /// </summary>
        private MvxSubscriptionToken eventsUpdatedMessageToken;
        private MvxSubscriptionToken toastRequiredMessageToken;

        private PastEventsViewModel pastEventsViewModel;
        private FutureEventsViewModel futureEventsViewModel;
        /// <summary>
        /// Set by the view to show a toast; toast requests are dropped while it is null.
        /// </summary>
        private Action<string> toastAction;
        public override string Title => Strings.RootViewTitle;

        public RootViewModel(IEventModel eventModel)
        {
            this.eventModel = eventModel;
        }

        private IMvxCommand addEventCommand;
        public IMvxCommand AddEventCommand
        {
            get
            {
                return addEventCommand ?? (addEventCommand = new MvxCommand(BeginAddEvent));
            }
        }

        private IMvxCommand viewAboutEventCommand;
        public IMvxCommand ViewAboutEventCommand
        {
            get
            {
                return viewAboutEventCommand ?? (viewAboutEventCommand = new MvxCommand(BeginViewAbout));
            }
        }

        public PastEventsViewModel PastEventsViewModel
        {
            get
            {
                return pastEventsViewModel;
            }

            set
            {
                if (Equals(pastEventsViewModel, value))
                {
                    return;
                }

                pastEventsViewModel = value;
                RaisePropertyChanged(() => PastEventsViewModel);
            }
        }

        public FutureEventsViewModel FutureEventsViewModel
        {
            get
            {
                return futureEventsViewModel;
            }

            set
            {
                if (Equals(futureEventsViewModel, value))
                {
                    return;
                }

                futureEventsViewModel = value;
                RaisePropertyChanged(() => FutureEventsViewModel);
            }
        }

        public Action<string> ToastAction
        {
            get
            {
                return toastAction;
            }

            set
            {
                if (Equals(toastAction, value))
                {
                    return;
                }

                toastAction = value;
                RaisePropertyChanged(() => ToastAction);
            }
        }

        /// <summary>
        /// Keeps IsBusy true from the start of the load until both child view models have been
        /// bound and have built their views.
        /// </summary>
        public async void Init()
        {
            IsBusy = true;

            // Builds the children only when either one is missing, so a second Init keeps the
            // existing instances.
            if (PastEventsViewModel == null || FutureEventsViewModel == null)
            {
                ConstructViewModels();
            }

            // Subscribes before loading, so update messages sent during the load also reach the
            // children.
            eventsUpdatedMessageToken = Messenger.Subscribe<EventsUpdatedMessage>(EventsHasBeenUpdated);
            toastRequiredMessageToken = Messenger.Subscribe<ToastRequiredMessage>(ToastRequired);

            var events = await eventModel.LoadEvents();

            // Both children receive the same list, and all events are bound before either child
            // builds its views.
            FutureEventsViewModel.BindEvents(events);
            PastEventsViewModel.BindEvents(events);

            FutureEventsViewModel.BindViews();
            PastEventsViewModel.BindViews();

            IsBusy = false;
        }

        /// <summary>
        /// Creates both children through the IoC container so that their constructor dependencies
        /// are resolved.
        /// </summary>
        public void ConstructViewModels()
        {
            PastEventsViewModel = Mvx.IocConstruct<PastEventsViewModel>();
            FutureEventsViewModel = Mvx.IocConstruct<FutureEventsViewModel>();
        }

        /// <summary>
        /// Rebuilds both children's views from the events they already hold, without loading again.
        /// </summary>
        public void BindEventDetails()
        {
            FutureEventsViewModel.BindViews();
            PastEventsViewModel.BindViews();
        }

        /// <summary>
        /// Replaces both children's events with the message's list but does not rebuild their
        /// views; BindEventDetails does that.
        /// </summary>
        private void EventsHasBeenUpdated(EventsUpdatedMessage message)
        {
            FutureEventsViewModel.BindEvents(message.Events);
            PastEventsViewModel.BindEvents(message.Events);
        }

        private void ToastRequired(ToastRequiredMessage message)
        {
            // Only new-event toasts are shown; messages of any other type are ignored.
            if (message.ToastType == ToastType.NewEventAdded)
            {
                var text = message.Message;

                // Keeps toasts at most 20 characters long: a 25-character title becomes its first
                // 17 characters plus "...", which is exactly 20.
                if (text.Length > 20)
                {
                    text = $"{text.Substring(0, 17)}...";
                }

                ToastAction?.Invoke(text);
            }
        }

        private void BeginAddEvent()
        {
            ShowViewModel<AddEventViewModel>();
        }

        private void BeginViewAbout()
        {
            ShowViewModel<AboutViewModel>();
        }
    }
}
