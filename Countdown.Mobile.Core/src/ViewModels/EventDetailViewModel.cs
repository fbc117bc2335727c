/*
 * Shows a single saved event as a live countdown plus a set of totals, all held as display
 * strings. InitFromBundle reads "Id" from the navigation bundle, loads the event through the
 * injected model, formats it in BindEventDetails, and listens for messenger updates that reload
 * and reformat it. Properties read straight from the loaded event have no setters, so each load is
 * followed by explicit notifications for them. The view supplies two callbacks:
 * RenderBackgroundImage draws the image and ToastAction shows deletion toasts. The delete and edit
 * commands act on the loaded event and do nothing before it arrives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Messages;
using Countdown.Mobile.Core.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace Countdown.Mobile.Core.ViewModels
{
    public class EventDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Source of the event and of the delete and ActionEvent operations; it is called with the
        /// identifier taken from the bundle.
        /// </summary>
        private readonly IEventModel eventModel;

        /// <summary>
        /// Held so the two messenger subscriptions can be ended; both are disposed in
        /// BeginDeleteEvent.
        /// </summary>
        private MvxSubscriptionToken eventsUpdatedMessageToken;
        private MvxSubscriptionToken toastRequiredMessageToken;
        private EventItemModel eventItemModel;
        private string identifier;
        private IMvxCommand deleteEventCommand;
        private IMvxCommand editEventCommand;
        private string days;
        private string hours;
        private string minutes;
        private string seconds;
        private string eventFullDate;
        private string totalSeconds;
        private string totalHours;
        private string totalDays;
        private string totalWeekDays;
        /// <summary>
        /// Unlike the other titles, this one is stored and has a setter, so it can be replaced
        /// after it starts from the localised string.
        /// </summary>
        private string totalWeekDaysTitle = Strings.TotalWeekDays;
        private string totalMonths;
        private string totalYears;
        private string totalWeeks;
        private string totalMinutes;
        private string totalMilliseconds;
        private Action<string> toastAction;
        private Action renderBackgroundImage;
        /// <summary>
        /// Set the first time BindEventDetails invokes RenderBackgroundImage, so binding draws the
        /// image at most once; refreshes from messages redraw it through their own call instead.
        /// </summary>
        private bool imageBound;

        public EventDetailViewModel(IEventModel eventModel)
        {
            this.eventModel = eventModel;
        }

        public IMvxCommand DeleteEventCommand
        {
            get { return deleteEventCommand ?? (deleteEventCommand = new MvxCommand(this.BeginDeleteEvent)); }
        }

        public IMvxCommand EditEventCommand
        {
            get { return editEventCommand ?? (editEventCommand = new MvxCommand(this.BeginEditEvent)); }
        }

        public override string Title
        {
            get { return Strings.EventDetailTitle; }
        }

        /// <summary>
        /// Read-only; it is assigned only in InitFromBundle and then used for every reload and as
        /// the edit parameter.
        /// </summary>
        public string Identifier { get { return identifier; } }

        public string DaysTitle
        {
            get { return Strings.Days; }
        }

        public string HoursTitle
        {
            get { return Strings.Hours; }
        }

        public string MinutesTitle
        {
            get { return Strings.Minutes; }
        }

        public string SecondsTitle
        {
            get { return Strings.Seconds; }
        }

        public string EventTitle
        {
            // An empty string rather than null is shown until the event has loaded.
            get { return eventItemModel != null ? eventItemModel.FullTitle : string.Empty; }
        }

        public string ImageData
        {
            get { return eventItemModel?.ImageData; }
        }

        public bool HasImage
        {
            get { return !string.IsNullOrEmpty(ImageData); }
        }

        public string Days
        {
            get { return days; }
            set
            {
                if (string.Equals(days, value, StringComparison.Ordinal))
                    return;

                days = value;
                this.RaisePropertyChanged(nameof(Days));
            }
        }

        public string Hours
        {
            get { return hours; }
            set
            {
                if (string.Equals(hours, value, StringComparison.Ordinal))
                    return;

                hours = value;
                this.RaisePropertyChanged(nameof(Hours));
            }
        }

        public string Minutes
        {
            get { return minutes; }
            set
            {
                if (string.Equals(minutes, value, StringComparison.Ordinal))
                    return;

                minutes = value;
                this.RaisePropertyChanged(nameof(Minutes));
            }
        }

        public string Seconds
        {
            get { return seconds; }
            set
            {
                if (string.Equals(seconds, value, StringComparison.Ordinal))
                    return;

                seconds = value;
                this.RaisePropertyChanged(nameof(Seconds));
            }
        }

        public bool Recurring
        {
            get { return eventItemModel?.IsRecurring ?? false; }
        }

        public string EventFullDate
        {
            get { return eventFullDate; }
            set
            {
                if (string.Equals(eventFullDate, value, StringComparison.Ordinal))
                    return;

                eventFullDate = value;
                this.RaisePropertyChanged(nameof(EventFullDate));
            }
        }

        public string TotalSeconds
        {
            get { return totalSeconds; }
            set
            {
                if (string.Equals(totalSeconds, value, StringComparison.Ordinal))
                    return;

                totalSeconds = value;
                this.RaisePropertyChanged(nameof(TotalSeconds));
            }
        }

        public string TotalSecondsTitle
        {
            get { return Strings.TotalSecondsTitle; }
        }

        public string TotalHoursTitle
        {
            get { return Strings.TotalHours; }
        }

        public string TotalHours
        {
            get { return totalHours; }
            set
            {
                if (string.Equals(totalHours, value, StringComparison.Ordinal))
                    return;

                totalHours = value;
                this.RaisePropertyChanged(nameof(TotalHours));
            }
        }

        public string TotalDaysTitle
        {
            get { return Strings.TotalDays; }
        }

        public string TotalDays
        {
            get { return totalDays; }
            set
            {
                if (string.Equals(totalDays, value, StringComparison.Ordinal))
                    return;

                totalDays = value;
                this.RaisePropertyChanged(nameof(TotalDays));
            }
        }

        public string TotalWeekDays
        {
            get { return totalWeekDays; }
            set
            {
                if (string.Equals(totalWeekDays, value, StringComparison.Ordinal))
                    return;

                totalWeekDays = value;
                this.RaisePropertyChanged(nameof(TotalWeekDays));
            }
        }

        public string TotalWeekDaysTitle
        {
            get { return totalWeekDaysTitle; }
            set
            {
                if (string.Equals(totalWeekDaysTitle, value, StringComparison.Ordinal))
                    return;

                totalWeekDaysTitle = value;
                this.RaisePropertyChanged(nameof(TotalWeekDaysTitle));
            }
        }

        public string TotalMonths
        {
            get { return totalMonths; }
            set
            {
                if (string.Equals(totalMonths, value, StringComparison.Ordinal))
                    return;

                totalMonths = value;
                this.RaisePropertyChanged(nameof(TotalMonths));
            }
        }

        public string TotalMonthsTitle
        {
            get { return Strings.TotalMonthsTitle; }
        }

        public string TotalYears
        {
            get { return totalYears; }
            set
            {
                if (string.Equals(totalYears, value, StringComparison.Ordinal))
                    return;

                totalYears = value;
                this.RaisePropertyChanged(nameof(TotalYears));
            }
        }

        public string TotalYearsTitle
        {
            get { return Strings.TotalYearsTitle; }
        }

        public string TotalWeeks
        {
            get { return totalWeeks; }
            set
            {
                if (string.Equals(totalWeeks, value, StringComparison.Ordinal))
                    return;

                totalWeeks = value;
                this.RaisePropertyChanged(nameof(TotalWeeks));
            }
        }

        public string TotalWeeksTitle
        {
            get { return Strings.TotalWeeksTitle; }
        }

        public string TotalMinutes
        {
            get { return totalMinutes; }
            set
            {
                if (string.Equals(totalMinutes, value, StringComparison.Ordinal))
                    return;

                totalMinutes = value;
                this.RaisePropertyChanged(nameof(TotalMinutes));
            }
        }

        public string TotalMinutesTitle
        {
            get { return Strings.TotalMinutesTitle; }
        }

        public string TotalMilliseconds
        {
            get { return totalMilliseconds; }
            set
            {
                if (string.Equals(totalMilliseconds, value, StringComparison.Ordinal))
                    return;

                totalMilliseconds = value;
                this.RaisePropertyChanged(nameof(TotalMilliseconds));
            }
        }

        public string TotalMillisecondsTitle
        {
            get { return Strings.TotalMillisecondsTitle; }
        }

        public EventColour Colour
        {
            // This default colour is used while no event is loaded.
            get { return eventItemModel?.Colour ?? EventColour.MD_Pink_500_E91E63; }
        }

        public Action<string> ToastAction
        {
            get { return toastAction; }
            set
            {
                if (Equals(toastAction, value))
                    return;

                toastAction = value;
                this.RaisePropertyChanged(nameof(ToastAction));
            }
        }

        public Action RenderBackgroundImage
        {
            get { return renderBackgroundImage; }
            set
            {
                if (Equals(renderBackgroundImage, value))
                    return;

                renderBackgroundImage = value;
                this.RaisePropertyChanged(nameof(RenderBackgroundImage));
            }
        }

        /// <summary>
        /// IsBusy stays true across the load, the binding and ActionEvent, and turns false only
        /// after all three. Being async void, the base call runs only once both awaits have
        /// finished.
        /// </summary>
        protected override async void InitFromBundle(IMvxBundle parameters)
        {
            IsBusy = true;

            // A missing bundle or "Id" key leaves identifier null, and the call to GetEvent below
            // then receives null.
            if (parameters?.Data != null && parameters.Data.ContainsKey("Id"))
                identifier = parameters.Data["Id"];

            // The subscriptions are made before the awaited load, so update messages that arrive
            // during the load are still handled.
            eventsUpdatedMessageToken = Messenger.Subscribe<EventsUpdatedMessage>(this.EventsHasBeenUpdated);
            toastRequiredMessageToken = Messenger.Subscribe<ToastRequiredMessage>(this.ToastRequired);

            eventItemModel = await eventModel.GetEvent(identifier);
            BindEventDetails();
            // These properties read eventItemModel directly and have no setters, so the view
            // learns of the new values only through these explicit notifications.
            this.RaisePropertyChanged(() => EventTitle);
            this.RaisePropertyChanged(() => Recurring);
            this.RaisePropertyChanged(() => Colour);
            this.RaisePropertyChanged(() => HasImage);
            this.RaisePropertyChanged(() => ImageData);

            await eventModel.ActionEvent(eventItemModel);

            IsBusy = false;

            base.InitFromBundle(parameters);
        }

        /// <summary>
        /// The same reload sequence as in InitFromBundle, except that RenderBackgroundImage is
        /// invoked on every update, so a changed image is redrawn even after imageBound has been
        /// set. If the reload returns null, BindEventDetails leaves the previous strings as they
        /// were.
        /// </summary>
        private async void EventsHasBeenUpdated(EventsUpdatedMessage message)
        {
            this.eventItemModel = await eventModel.GetEvent(identifier);
            BindEventDetails();
            RenderBackgroundImage?.Invoke();
            this.RaisePropertyChanged(() => EventTitle);
            this.RaisePropertyChanged(() => Recurring);
            this.RaisePropertyChanged(() => Colour);
            this.RaisePropertyChanged(() => HasImage);
            this.RaisePropertyChanged(() => ImageData);
        }

        /// <summary>
        /// Turns the loaded event into all the display strings; each setter notifies only if its
        /// text changed, so a repeated call with the same values raises nothing. Returns early and
        /// changes nothing while no event is loaded.
        /// </summary>
        public void BindEventDetails()
        {
            if (eventItemModel == null)
                return;

            var remainingDuration = eventItemModel.ToDuration();

            EventFullDate = eventItemModel.ToString();

            // PadLeft only adds zeros and never cuts digits: 7 days gives "007", 1234 days stays
            // "1234", and 5 hours gives "05".
            Days = remainingDuration.Days.ToString().PadLeft(3, '0');
            Hours = remainingDuration.Hours.ToString().PadLeft(2, '0');
            Minutes = remainingDuration.Minutes.ToString().PadLeft(2, '0');
            Seconds = remainingDuration.Seconds.ToString().PadLeft(2, '0');

            // One decimal place with the invariant culture, so the separator is always '.'. For
            // example, 1.26 years shows as "1.3".
            TotalYears = eventItemModel.TotalYears.ToString("0.0", CultureInfo.InvariantCulture);
            TotalMonths = eventItemModel.TotalMonths.ToString("0.0", CultureInfo.InvariantCulture);
            TotalWeeks = eventItemModel.TotalWeeks.ToString("0.0", CultureInfo.InvariantCulture);
            // These use the default ToString with no fixed format, unlike the three values above.
            TotalWeekDays = eventItemModel.TotalWeekDays.ToString();
            TotalDays = eventItemModel.TotalDays.ToString();
            TotalHours = eventItemModel.TotalHours.ToString();
            TotalMinutes = eventItemModel.TotalMinutes.ToString();
            TotalSeconds = eventItemModel.TotalSeconds.ToString();
            TotalMilliseconds = eventItemModel.TotalMilliseconds.ToString();

            // If the view has not yet set the callback, the flag stays false and a later bind
            // draws the image instead.
            if (!imageBound && RenderBackgroundImage != null)
            {
                imageBound = true;
                RenderBackgroundImage?.Invoke();
            }
        }

        /// <summary>
        /// Ends the screen's subscriptions and closes it only after the delete has finished. Nothing
        /// happens if no event has loaded.
        /// </summary>
        private async void BeginDeleteEvent()
        {
            if (eventItemModel == null)
                return;

            await eventModel.DeleteEvent(eventItemModel.Id);
            eventsUpdatedMessageToken.Dispose();
            toastRequiredMessageToken.Dispose();
            this.Close(this);
        }

        /// <summary>
        /// Passes the Id under the same "Id" key that InitFromBundle reads, so the edit screen
        /// receives the identifier through its bundle.
        /// </summary>
        private void BeginEditEvent()
        {
            if (eventItemModel == null)
                return;

            var parameters = new Dictionary<string, string>
            {
                {"Id", eventItemModel.Id }
            };

            ShowViewModel<EditEventViewModel>(parameters);
        }

        /// <summary>
        /// Only EventDeleted toasts are passed on; other toast types are ignored, and nothing is
        /// shown while ToastAction is null.
        /// </summary>
        private void ToastRequired(ToastRequiredMessage message)
        {
            if (message.ToastType != ToastType.EventDeleted)
                return;

            ToastAction?.Invoke(message.Message);
        }
    }
}
