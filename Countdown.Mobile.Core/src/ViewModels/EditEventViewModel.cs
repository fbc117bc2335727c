/*
 * Edit screen for an existing countdown event. InitFromBundle reads the event id from the
 * navigation bundle, loads the stored event through IEventModel, and copies its title, date parts,
 * time zone, recurrence, colour, image and notification offset into the form state inherited from
 * BaseEventDetailsViewModel. The view then calls SetSelectedColour and
 * SetSelectedEventNotificationType as the user picks values. BeginSaveEvent validates, saves,
 * reloads the saved event to work out its notification time, and hands the alarm to the
 * view-supplied RegisterAlarm delegate before closing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Models.DataTransferObjects;
using Countdown.Mobile.Core.Messages;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using Countdown.Mobile.Core.ViewModels.Validation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using static Countdown.Mobile.Core.Localisation.Strings;

namespace Countdown.Mobile.Core.ViewModels
{
    public class EditEventViewModel : BaseEventDetailsViewModel
    {
        private readonly IEventModel eventModel;

        public EditEventViewModel(IEventModel eventModel)
        {
            this.eventModel = eventModel;
        }
        public string BackgroundImageTitle => Countdown.Mobile.Core.Localisation.Strings.BackgroundImageTitle;
        public override string Title => EditEventTitle;
        public string SelectImageButtonLabel => Countdown.Mobile.Core.Localisation.Strings.SelectImageButtonLabel;
        public string RemoveImageButtonLabel => Countdown.Mobile.Core.Localisation.Strings.RemoveImageButtonLabel;
        public string EventFontColourHint => Countdown.Mobile.Core.Localisation.Strings.EventFontColourHint;

        private string eventFontColourName;
        public string EventFontColourName
        {
            get { return eventFontColourName; }
            set
            {
                if(string.Equals(eventFontColourName, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                eventFontColourName = value;
                RaisePropertyChanged(nameof(EventFontColourName));
            }
        }
        private EventItemModel eventItemModel;

        private bool isPastEvent;
        public bool IsPastEvent
        {
            get { return isPastEvent; }
            set
            {
                if (isPastEvent == value)
                {
                    return;
                }
                isPastEvent = value;
                RaisePropertyChanged(nameof(IsPastEvent));
            }
        }

        private bool backgroundImageSelected;
        public bool BackgroundImageSelected
        {
            get { return backgroundImageSelected; }
            set
            {
                if(backgroundImageSelected == value)
                {
                    return;
                }
                backgroundImageSelected = value;
                RaisePropertyChanged(nameof(BackgroundImageSelected));
            }
        }

        private string identifier;
        public string Identifier
        {
            get { return identifier; }
            set
            {
                // Ids differing only in letter case count as the same and are not stored;
                // RequestCode is announced before Identifier because it is computed from it.
                if (string.Equals(identifier, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                identifier = value;
                RaisePropertyChanged(nameof(RequestCode));
                RaisePropertyChanged(nameof(Identifier));
            }
        }

        /// <summary>
        /// This can be used for the PendingIntent requestCode using a consistent Id based on the event which 
        /// can be linked to notification ids so we can cancel them if the event is deleted.
        /// 
        /// Using the same value for this and the request code ensures that an update to the event will 
        /// update/replace the original event alarm without having to cancel it manually, just by rescheduling..
        /// 
        /// This is an int hash worked out from the characters of the event's Id, so it is the same in every run.
        /// </summary>
        public int RequestCode
        {
            // Needs a non-null Identifier. Example for "ab": 17*31+97 = 624, then 624*31+98 =
            // 19442; unchecked lets long ids wrap past int.MaxValue instead of throwing.
            get{ return Identifier.Aggregate(17, (hash, character) => unchecked(hash * 31 + character)); }
        }

        /// <summary>
        /// Arguments, as passed in BeginSaveEvent: title, formatted event time, request code, alarm
        /// moment and notification offset.
        /// </summary>
        private Action<string, string, int, AlarmSettings, NotificationOffset> registerAlarm;

        /// <summary>
        /// The view will inject a method into this so we can decouple the Android notificationmanager and pendingintent from this view for testability..
        /// </summary>
        public Action<string, string, int, AlarmSettings, NotificationOffset> RegisterAlarm
        {
            get { return registerAlarm; }
            set
            {
                if (Equals(registerAlarm, value))
                {
                    return;
                }
                registerAlarm = value;
                RaisePropertyChanged(nameof(RegisterAlarm));
            }
        }

        #region Actions called by views

        public void SetSelectedColour(EventColour colour)
        {
            // Keeps the colour and its display name in step, so the font colour label matches the
            // chosen colour.
            SelectedEventColour = colour;
            EventFontColourName = colour.Name();
        }

        public void SetSelectedEventNotificationType(EventNotificationType notificationType)
        {
            SelectedEventNotificationType = notificationType;
            // Disable means no notification: the displayed name is cleared and HasNotification
            // turns off, while SelectedEventNotificationType still records the Disable choice.
            if (notificationType.NotificationOffset == NotificationOffset.Disable)
            {
                EventNotificationType = null;
                this.HasNotification = false;
                return;
            }
            this.HasNotification = true;
            EventNotificationType = notificationType.Name;
        }

        public async override void BeginSaveEvent()
        {
            // Messages from an earlier attempt are removed before validating again.
            ClearErrors();

            IsBusy = true;
            await Task.Delay(TimeSpan.FromMilliseconds(1000)); // wait for dialog to display before validating so we don't miss out on errors.

            // Controller validates this view model's current field values; failures are stored per
            // property through AddError and the screen stays open.
            var lastResult = Controller.Validate(this);
            if (!lastResult.IsValid)
            {
                AddError(lastResult);
            }
            else
            {
                var model = this.ToEventModelDto();
                // The loaded event's Identifier is put on the dto so the save is tied to that
                // event.
                model.Id = Identifier;

                var result = await eventModel.SaveEvent(model);
                // A recurring event dated in the past is refused: the message is attached to
                // EventDate, IsBusy is cleared and no alarm is registered.
                if (result == SaveEventSatus.FailedPastRecurring)
                {
                    AddError(new ValidationResultDto(false, new[]
                    {
                        new ValidationErrorDto("EventDate", DateCanNotBePastIfRecurring)
                    }));
                    IsBusy = false;
                    return;
                }

                // The event is read back after saving, so the notification time comes from the
                // stored event rather than from the form fields.
                var eventItem = await eventModel.GetEvent(Identifier);
                var notificationTime = eventItem.NotificationTime();

                var alarmSettings = new AlarmSettings(notificationTime.Year, notificationTime.Month, notificationTime.Day, notificationTime.Hour, notificationTime.Minute);

                // If the view has not injected RegisterAlarm, the save still completes and the
                // screen closes, just without scheduling an alarm.
                RegisterAlarm?.Invoke(EventTitle, GetEventTime(), RequestCode, alarmSettings, model.NotificationOffset);

                Close(this);
            }
            // Reached on the validation-failure path and after a successful save; the
            // past-recurring branch clears IsBusy itself before returning.
            IsBusy = false;
        }

        public string GetEventTime()
        {
            // Builds a throwaway EventItemModel from the current form values only to format the
            // event time as text. SelectedTimeZone must be set, and an unset notification type is
            // passed as Disable.
            return new EventItemModel(Identifier, EventTitle, Year, Month, Day, Hour, Minute, SelectedTimeZone.Id, SelectedTimeZone.Value, SelectedTimeZone.Description, SelectedEventColour, ImageData, IsRefreshing, false, EventTitle, SelectedEventNotificationType?.NotificationOffset ?? NotificationOffset.Disable).ToString();
        }

        #endregion

        protected async override void InitFromBundle(IMvxBundle parameters)
        {
            IsBusy = true;
            // Without an Id entry in the bundle, Identifier keeps its current value, and that
            // value is still used for the lookup below.
            if (parameters?.Data != null && parameters.Data.ContainsKey("Id"))
            {
                Identifier = parameters.Data["Id"];
            }

            // As an async void override, the caller regains control at this await. IsBusy stays
            // true until loading finishes, and base.InitFromBundle runs only afterwards.
            eventItemModel = await this.eventModel.GetEvent(Identifier);

            if (eventItemModel != null)
            {
                EventTitle = eventItemModel.FullTitle;
                EventDateTime.Year = eventItemModel.Year;
                EventDateTime.Month = eventItemModel.Month;
                EventDateTime.Day = eventItemModel.Day;
                // The date and time parts are written one by one and flagged as set, then
                // EventDate and EventTime are raised so bindings refresh from the complete values.
                EventDateTime.IsDateSet = true;
                EventDateTime.Hour = eventItemModel.Hour;
                EventDateTime.Minute = eventItemModel.Minute;
                EventDateTime.IsTimeSet = true;
                RaisePropertyChanged(nameof(EventDate));
                RaisePropertyChanged(nameof(EventTime));

                EventTimeZoneHint = Countdown.Mobile.Core.Localisation.Strings.EventTimeZoneHint;
                SelectedTimeZone = new ZoneViewModelDto(eventItemModel.TimeZoneId, eventItemModel.TimeZoneValue, eventItemModel.TimeZoneDescription);

                this.Recurring = eventItemModel.IsRecurring;

                EventFontColourName = eventItemModel.Colour.Name();

                SelectedEventColour = eventItemModel.Colour;

                IsPastEvent = eventItemModel.IsPastEvent;

                ImageData = eventItemModel.ImageData;

                // Routing the stored offset through SetSelectedEventNotificationType sets
                // HasNotification and the displayed name the same way a user choice would.
                SetSelectedEventNotificationType(new EventNotificationType { NotificationOffset = eventItemModel.NotificationOffset, Name = eventItemModel.NotificationOffset.Name() });
            }

            IsBusy = false;
            base.InitFromBundle(parameters);
        }
    }
}
