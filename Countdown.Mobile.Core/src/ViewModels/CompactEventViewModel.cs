/*
 * Compact countdown tile for one event: it exposes the event's id, title and recurrence from an
 * EventItemModel, and holds padded day, hour, minute and second strings plus a colour that views
 * bind to. ReBind recomputes those values from the model each time it is called. Each call either
 * shows the remaining duration or, for a past event needing attention, shows zeros and toggles the
 * colour, so the flash depends on repeated calls. With a null model every getter falls back to
 * empty or false and ReBind does nothing.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models;
using static Countdown.Mobile.Core.Localisation.Strings;

namespace Countdown.Mobile.Core.ViewModels
{
    public class CompactEventViewModel : BaseViewModel
    {
        private readonly EventItemModel eventItemModel;

        public CompactEventViewModel(EventItemModel eventItemModel)
        {
            this.eventItemModel = eventItemModel;
        }

        public string Id
        {
            get
            {
                return eventItemModel?.Id ?? string.Empty;
            }
        }

        public override string Title => EventViewModelTitle;
        public string DaysTitle => Countdown.Mobile.Core.Localisation.Strings.Days;
        public string HoursTitle => Countdown.Mobile.Core.Localisation.Strings.Hours;
        public string MinutesTitle => Countdown.Mobile.Core.Localisation.Strings.Minutes;
        public string SecondsTitle => Countdown.Mobile.Core.Localisation.Strings.Seconds;

        public string EventTitle
        {
            get
            {
                return eventItemModel?.FullTitle ?? string.Empty;
            }
        }

        /// <summary>
        /// Toggle state for the attention flash; it alternates on each ReBind of a past event
        /// needing attention and is otherwise left unchanged.
        /// </summary>
        bool colourSwitch = false;

        private string days;
        public string Days
        {
            get { return days; }
            set
            {
                // Only a changed string raises PropertyChanged, so repeated ReBind calls with the
                // same counter value cause no rebinding.
                if (string.Equals(days, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                days = value;
                RaisePropertyChanged(nameof(Days));
            }
        }

        private string hours;
        public string Hours
        {
            get { return hours; }
            set
            {
                if (string.Equals(hours, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                hours = value;
                RaisePropertyChanged(nameof(Hours));
            }
        }

        private string minutes;
        public string Minutes
        {
            get { return minutes; }
            set
            {
                if (string.Equals(minutes, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                minutes = value;
                RaisePropertyChanged(nameof(Minutes));
            }
        }

        private string seconds;
        public string Seconds
        {
            get { return seconds; }
            set
            {
                if (string.Equals(seconds, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
                seconds = value;
                RaisePropertyChanged(nameof(Seconds));
            }
        }

        public bool Recurring
        {
            get
            {
                return eventItemModel?.IsRecurring ?? false;
            }
        }

        private EventColour colour;
        public EventColour Colour
        {
            get { return colour; }
            set
            {
                if (colour == value)
                {
                    return;
                }
                colour = value;
                RaisePropertyChanged(nameof(Colour));
            }
        }
        private bool isDummy;
        public bool IsDummy
        {
            get { return isDummy; }
            set
            {
                if (isDummy == value)
                {
                    return;
                }
                isDummy = value;
                RaisePropertyChanged(nameof(IsDummy));
            }
        }

        public void ReBind()
        {
            if(eventItemModel == null) { return; }

            // The model colour is set first on every pass, and in the hold branch it is then
            // overwritten, so that pass can raise Colour twice.
            Colour = eventItemModel.Colour;

            if (eventItemModel.IsPastEvent && eventItemModel.AttentionRequired)
            {
                Days = "000";
                Hours = "00";
                Minutes = "00";
                Seconds = "00";

                // Trace: the first call finds colourSwitch false, sets it true and keeps the model
                // colour. The next call finds it true, clears it and shows Event_Hold, and later
                // calls keep alternating between the two.
                if (colourSwitch)
                {
                    colourSwitch = false;
                    Colour = EventColour.Event_Hold;
                    return;
                }
                colourSwitch = true;
                Colour = eventItemModel.Colour;
                return;
            }

            var duration = eventItemModel.ToDuration();
            // PadLeft sets a minimum width only: 5 days gives "005", 1234 days stays "1234", and 7
            // hours gives "07".
            Days = duration.Days.ToString().PadLeft(3, '0');
            Hours = duration.Hours.ToString().PadLeft(2, '0');
            Minutes = duration.Minutes.ToString().PadLeft(2, '0');
            Seconds = duration.Seconds.ToString().PadLeft(2, '0');
        }
    }
}
