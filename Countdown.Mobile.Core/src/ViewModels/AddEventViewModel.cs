/*
 * Backs the add-event screen. Init picks a default time zone for the form from the time model's
 * zone list. BeginSaveEvent validates the form, saves it through the event model, and on success
 * closes the screen and publishes a toast naming the new event.
 */
using System.Linq;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using Countdown.Mobile.Core.ViewModels.Validation;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels {
	public class AddEventViewModel : BaseEventDetailsViewModel {

		#region Fields
		readonly IEventModel eventModel;
		readonly ITimeModel timeModel;
		#endregion

		#region constructor
		public AddEventViewModel(IEventModel eventModel, ITimeModel timeModel)
		{
			this.eventModel = eventModel;
			this.timeModel = timeModel;
		}
		#endregion
		public override string Title
		{
			get {
				return Strings.AddEventViewTitle;
			}
		}

		public async void Init()
		{
			var zones = await timeModel.GetTimeZones();

			//Get local zone time, fallback to default zone
			var defaultZone = zones.FirstOrDefault(z => z.Id == TimeZoneService.TimeZoneId);

			// An empty Id means no zone matched the device's zone. First then requires
			// "Europe/London" to be in the list.
			if (string.IsNullOrEmpty(defaultZone.Id)) {
				defaultZone = zones.First(z => z.Id == "Europe/London");
			}

			DefaultTimeZone = new ZoneViewModelDto(defaultZone.Id, defaultZone.Value, defaultZone.OffsetModifier);

			// The hint shows the chosen zone's display value in brackets after the localised text.
			EventTimeZoneHint = $"{ Strings.EventTimeZoneHint } ({defaultZone.Value})";
		}

		public override async void BeginSaveEvent()
		{
			ClearErrors();

			// Validation errors are shown on the form and stop the save before anything is
			// written.
			var result = Controller.Validate(this);

            if (!result.IsValid)
            {
                AddError(result);
                return;
            }

			var eventModelDto = ToEventModelDto();

			var outcome = await this.eventModel.SaveEvent(eventModelDto);

			// The model rejects a recurring event dated in the past. The refusal is reported as an
			// EventDate field error, and the screen stays open.
			if (outcome == Enumerations.SaveEventSatus.FailedPastRecurring)
			{
				AddError(new ValidationResultDto(false, new[] { new ValidationErrorDto(nameof(EventDate), Strings.DateCanNotBePastIfRecurring) }));
				return;
			}

            // The screen closes before the toast message is published.
            Close(this);

			Messenger.Publish(new Messages.ToastRequiredMessage(new object()) {
				Message = this.EventTitle,
				ToastType = Enumerations.ToastType.NewEventAdded
			});
		}
	}
}
