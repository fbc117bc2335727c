/*
 * Abstract base for screens that gather an event's details: title, date, time, time zone,
 * recurrence, notification, colour and image, each a bindable property whose setter notifies only
 * when the value actually changes. Date and time do not go through setters; SetDate and SetTime
 * write into the shared EventDateTime holder and set its flags, and the formatted EventDate and
 * EventTime strings appear only once those flags are set. SetTimeZone records the chosen zone and
 * switches on its hint. A subclass supplies BeginSaveEvent, which the save command runs, and can
 * call ToEventModelDto to package the current state, with DefaultTimeZone used when no zone with
 * an Id has been chosen.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels
{
    public abstract class BaseEventDetailsViewModel : BaseViewModel, ISetEventDetails
    {
        /// <summary>
        /// Single holder for the date and time parts, filled by SetDate and SetTime and read by the
        /// formatted properties, the Year to Minute getters and ToEventModelDto; being protected
        /// and readonly, subclasses share this same instance.
        /// </summary>
        protected readonly EventDateTimeDto EventDateTime = new EventDateTimeDto();
        
        private IMvxCommand saveEventCommand;
        private string eventTitle;
        private string eventTimeZoneHint;
        private ZoneViewModelDto selectedTimeZone;
        private bool recurring;
        private bool hasNotification;
        private Action selectTimeZoneCommandAction;
        private ZoneViewModelDto defaultTimeZone;
        private EventColour selectedEventColour;
        private string imageData;
        private string eventNotificationType;
        private EventNotificationType selectedEventNotificationType;
        
        public abstract void BeginSaveEvent();

        public IMvxCommand SaveEventCommand
        {
            // Created on first access and then reused, so every binding gets the same command
            // instance, which runs the subclass's BeginSaveEvent.
            get { return saveEventCommand ?? (saveEventCommand = new MvxCommand(this.BeginSaveEvent)); }
        }

        public string SaveEventButtonLabel
        {
            get { return Strings.SaveEventButtonLabel; }
        }

        public string EventTitleHint
        {
            get { return Strings.EventTitleHint; }
        }

        public string EventTitle
        {
            get { return eventTitle; }
            set
            {
                // Ordinal comparison, so a change in case counts as a new value; an identical
                // value raises no PropertyChanged.
                if (string.Equals(eventTitle, value, StringComparison.Ordinal))
                    return;

                eventTitle = value;
                this.RaisePropertyChanged(nameof(EventTitle));
            }
        }

        public string EventDateHint
        {
            get { return Strings.EventDateHint; }
        }

        public string EventDate
        {
            get
            {
                // Null until SetDate has run. Otherwise the parts are formatted as "yyyy-MM-dd",
                // so month 3 and day 5 come out as "03" and "05". The DateTime constructor throws
                // ArgumentOutOfRangeException for an impossible combination such as day 31 in
                // month 4, and nothing earlier checks for that.
                return EventDateTime.IsDateSet
                    ? new DateTime(EventDateTime.Year, EventDateTime.Month, EventDateTime.Day, 0, 0, 0).ToString("yyyy-MM-dd")
                    : null;
            }
        }

        public string EventTimeHint
        {
            get { return Strings.EventTimeHint; }
        }

        public string EventTime
        {
            get
            {
                // Only the hour and minute matter here; today's date just completes a valid
                // DateTime. "HH" is the 24-hour clock, so hour 9 and minute 5 give "09:05", and
                // hour 21 gives "21:..".
                return EventDateTime.IsTimeSet
                ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, EventDateTime.Hour, EventDateTime.Minute, 0).ToString("HH:mm")
                : null;
            }
        }

        public string EventTimeZoneHint
        {
            get { return eventTimeZoneHint; }
            set
            {
                if (string.Equals(eventTimeZoneHint, value, StringComparison.Ordinal))
                    return;

                eventTimeZoneHint = value;
                this.RaisePropertyChanged(nameof(EventTimeZoneHint));
            }
        }

        public string EventTimeZoneName
        {
            get
            {
                // A zone whose Id is null or empty counts as not chosen and gives null; otherwise
                // Value and Description are joined by one space.
                return string.IsNullOrEmpty(SelectedTimeZone.Id)
                    ? null
                    : $"{SelectedTimeZone.Value} {SelectedTimeZone.Description}";
            }
        }

        public ZoneViewModelDto SelectedTimeZone
        {
            get { return selectedTimeZone; }
            set
            {
                // The static object.Equals handles null on either side and otherwise defers to the
                // zone type's own Equals.
                if (Equals(selectedTimeZone, value))
                    return;

                selectedTimeZone = value;
                // EventTimeZoneName is computed from SelectedTimeZone and has no setter, so its
                // change is announced here as well.
                this.RaisePropertyChanged(nameof(EventTimeZoneName));
                this.RaisePropertyChanged(nameof(SelectedTimeZone));
            }
        }

        public string EventRecurringHint
        {
            get { return Strings.EventRecuringHint; }
        }

        public string EventNotificationHint
        {
            get { return Strings.EventNotificationHint; }
        }

        public bool Recurring
        {
            get { return recurring; }
            set
            {
                if (recurring == value)
                    return;

                recurring = value;
                this.RaisePropertyChanged(nameof(Recurring));
            }
        }

        public bool HasNotification
        {
            get { return hasNotification; }
            set
            {
                if (hasNotification == value)
                    return;

                hasNotification = value;
                this.RaisePropertyChanged(nameof(HasNotification));
            }
        }

        /// <summary>
        /// Year through Minute pass the raw parts straight through and ignore the IsDateSet and
        /// IsTimeSet flags, unlike EventDate and EventTime. They raise no notification of their
        /// own.
        /// </summary>
        public int Year
        {
            get { return EventDateTime.Year; }
        }

        public int Month
        {
            get { return EventDateTime.Month; }
        }

        public int Day
        {
            get { return EventDateTime.Day; }
        }

        public int Hour
        {
            get { return EventDateTime.Hour; }
        }

        public int Minute
        {
            get { return EventDateTime.Minute; }
        }

        public Action SelectTimeZoneCommandAction
        {
            get { return selectTimeZoneCommandAction; }
            set
            {
                if (Equals(selectTimeZoneCommandAction, value))
                    return;

                selectTimeZoneCommandAction = value;
                this.RaisePropertyChanged(nameof(SelectTimeZoneCommandAction));
            }
        }

        public ZoneViewModelDto DefaultTimeZone
        {
            get { return defaultTimeZone; }
            set
            {
                if (Equals(defaultTimeZone, value))
                    return;

                defaultTimeZone = value;
                this.RaisePropertyChanged(nameof(DefaultTimeZone));
            }
        }

        public EventColour SelectedEventColour
        {
            get { return selectedEventColour; }
            set
            {
                if (selectedEventColour == value)
                    return;

                selectedEventColour = value;
                this.RaisePropertyChanged(nameof(SelectedEventColour));
            }
        }

        public string ImageData
        {
            get { return imageData; }
            set
            {
                if (string.Equals(imageData, value, StringComparison.Ordinal))
                    return;

                imageData = value;
                // HasImage is derived from ImageData, so it is announced together with it.
                this.RaisePropertyChanged(nameof(HasImage));
                this.RaisePropertyChanged(nameof(ImageData));
            }
        }

        public bool HasImage
        {
            // An empty string counts as no image, the same as null.
            get { return !string.IsNullOrEmpty(ImageData); }
        }

        public string EventNotificationType
        {
            get { return eventNotificationType; }
            set
            {
                if (string.Equals(eventNotificationType, value, StringComparison.Ordinal))
                    return;

                eventNotificationType = value;
                this.RaisePropertyChanged(nameof(EventNotificationType));
            }
        }

        public EventNotificationType SelectedEventNotificationType
        {
            get { return selectedEventNotificationType; }
            set
            {
                if (Equals(selectedEventNotificationType, value))
                    return;

                selectedEventNotificationType = value;
                this.RaisePropertyChanged(nameof(SelectedEventNotificationType));
            }
        }

        /// <summary>
        /// The hint stays null until the first zone is set, either here or through the
        /// EventTimeZoneHint setter.
        /// </summary>
        public void SetTimeZone(ZoneViewModelDto zone)
        {
            SelectedTimeZone = zone;
            EventTimeZoneHint = Strings.EventTimeZoneHint;
        }

        public void SetDate(int year, int month, int day)
        {
            // No range check is done. An invalid day or month is stored as given and only fails
            // later, when EventDate builds its DateTime.
            EventDateTime.Year = year;
            EventDateTime.Month = month;
            EventDateTime.Day = day;
            EventDateTime.IsDateSet = true;

            // Only EventDate is announced; bindings to Year, Month or Day do not update from this
            // call.
            this.RaisePropertyChanged(nameof(EventDate));
        }

        public void SetTime(int hour, int minute)
        {
            EventDateTime.Hour = hour;
            EventDateTime.Minute = minute;
            EventDateTime.IsTimeSet = true;

            this.RaisePropertyChanged(nameof(EventTime));
        }

        public Models.DataTransferObjects.EventModelDto ToEventModelDto()
        {
            // An empty or null Id on the selected zone means none was chosen, so the
            // DefaultTimeZone supplied by the subclass or view is used instead.
            var zone = string.IsNullOrEmpty(SelectedTimeZone.Id)
                ? DefaultTimeZone
                : SelectedTimeZone;

            // The date and time parts are copied whether or not their flags were set. A null
            // notification type maps to NotificationOffset.Disable.
            return new Models.DataTransferObjects.EventModelDto
            {
                Day = EventDateTime.Day,
                Month = EventDateTime.Month,
                Year = EventDateTime.Year,
                Hour = EventDateTime.Hour,
                Minute = EventDateTime.Minute,
                Title = EventTitle,
                TimeZoneId = zone.Id,
                TimeZoneValue = zone.Value,
                TimeZoneDescription = zone.Description,
                IsRecurring = Recurring,
                Colour = SelectedEventColour,
                ImageData = ImageData,
                NotificationOffset = SelectedEventNotificationType?.NotificationOffset ?? NotificationOffset.Disable
            };
        }
    }
}
