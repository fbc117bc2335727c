/*
 * Lists the time zones that ITimeModel supplies so the user can pick one. Init loads the zones
 * asynchronously and wraps each one in a ZoneViewModelDto for binding. When the user picks a zone,
 * SelectTimeZoneCommand receives the tapped item as its parameter and passes it to
 * TimeZoneSelectedAction, which the caller sets to get the result. TimeZoneItemSource stays null
 * until Init finishes.
 */
using System.Linq;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;
using NodaTime;
using System;

namespace Countdown.Mobile.Core.ViewModels
{
    public class TimeZoneSelectorViewModel : BaseViewModel
    {
        private readonly ITimeModel timeModel;

        private IMvxCommand selectTimeZoneCommand;
        private MvxObservableCollection<ZoneViewModelDto> timeZoneItemSource;
        private Action<ZoneViewModelDto> timeZoneSelectedAction;
        public override string Title => Strings.TimeZoneSelectorViewModelTitle;
        public string ConfirmButtonTitle => Strings.OK;
        public string CancelButtonTitle => Strings.Close;

        public TimeZoneSelectorViewModel(ITimeModel timeModel)
        {
            this.timeModel = timeModel;
        }

        public MvxObservableCollection<ZoneViewModelDto> TimeZoneItemSource
        {
            get
            {
                return timeZoneItemSource;
            }

            set
            {
                if (Equals(timeZoneItemSource, value))
                {
                    return;
                }

                timeZoneItemSource = value;
                RaisePropertyChanged(() => TimeZoneItemSource);
            }
        }

        public IMvxCommand SelectTimeZoneCommand
        {
            get
            {
                // A typed command, so the view passes the selected ZoneViewModelDto as the command
                // parameter.
                return selectTimeZoneCommand ?? (selectTimeZoneCommand = new MvxCommand<ZoneViewModelDto>(BeginSelectTimeZone));
            }
        }

        public Action<ZoneViewModelDto> TimeZoneSelectedAction
        {
            get
            {
                return timeZoneSelectedAction;
            }

            set
            {
                if (Equals(timeZoneSelectedAction, value))
                {
                    return;
                }

                timeZoneSelectedAction = value;
                // Refreshes the command's binding too, since the command's only effect is to call
                // this action.
                RaisePropertyChanged(() => SelectTimeZoneCommand);
                RaisePropertyChanged(() => TimeZoneSelectedAction);
            }
        }

        /// <summary>
        /// async void, so callers cannot await the load; the list appears when the property change
        /// is raised.
        /// </summary>
        public async void Init()
        {
            // Copies the Id, Value and OffsetModifier of each zone, keeping the model's order.
            var timeZoneItems = (await timeModel.GetTimeZones()).Select(zoneModelDto =>
                new ZoneViewModelDto(zoneModelDto.Id, zoneModelDto.Value, zoneModelDto.OffsetModifier)).ToList();

            // Assigns a new collection instead of filling the old one, so a single property change
            // redraws the list.
            TimeZoneItemSource = new MvxObservableCollection<ZoneViewModelDto>(timeZoneItems);
        }

        private void BeginSelectTimeZone(ZoneViewModelDto selectedZoneViewModelDto)
        {
            // Does nothing when no action is set.
            TimeZoneSelectedAction?.Invoke(selectedZoneViewModelDto);
        }
    }
}
