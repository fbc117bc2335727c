/*
 * Exposes four commands that a colour picker view can bind, each tied to one of four colour slots.
 * Running a command passes that slot's current EventColour to SetColourAction. The owner fills the
 * slots and the action, and the commands report back the chosen colour. If the action is not set,
 * selecting a colour does nothing.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    public class ColourItemViewModelDto
    {
        /// <summary>
        /// Each command is created on first read and then reused, so a binding always gets the same
        /// instance.
        /// </summary>
        private IMvxCommand itemColourOneSelectedCommand;

        public IMvxCommand ItemColourOneSelectedCommand
        {
            get
            {
                return itemColourOneSelectedCommand ?? (itemColourOneSelectedCommand = new MvxCommand(ColourItemOneSelected));
            }
        }

        private IMvxCommand itemColourTwoSelectedCommand;
        public IMvxCommand ItemColourTwoSelectedCommand
        {
            get
            {
                return itemColourTwoSelectedCommand ?? (itemColourTwoSelectedCommand = new MvxCommand(ColourItemTwoSelected));
            }
        }

        private IMvxCommand itemColourThreeSelectedCommand;
        public IMvxCommand ItemColourThreeSelectedCommand
        {
            get
            {
                return itemColourThreeSelectedCommand ?? (itemColourThreeSelectedCommand = new MvxCommand(ColourItemThreeSelected));
            }
        }

        private IMvxCommand itemColourFourSelectedCommand;
        public IMvxCommand ItemColourFourSelectedCommand
        {
            get
            {
                return itemColourFourSelectedCommand ?? (itemColourFourSelectedCommand = new MvxCommand(ColourItemFourSelected));
            }
        }

        /// <summary>
        /// Callback that receives the chosen colour; the slots are read when a command runs, so
        /// slots changed after binding still take effect.
        /// </summary>
        public Action<EventColour> SetColourAction { get; set; }
        public EventColour ColourOne { get; set; }
        public EventColour ColourTwo { get; set; }
        public EventColour ColourThree { get; set; }
        public EventColour ColourFour { get; set; }

        /// <summary>
        /// Passes slot one to the callback, or does nothing when no callback is set.
        /// </summary>
        private void ColourItemOneSelected()
        {
            SetColourAction?.Invoke(ColourOne);
        }

        private void ColourItemTwoSelected()
        {
            SetColourAction?.Invoke(ColourTwo);
        }

        private void ColourItemThreeSelected()
        {
            SetColourAction?.Invoke(ColourThree);
        }

        private void ColourItemFourSelected()
        {
            SetColourAction?.Invoke(ColourFour);
        }
    }
}
