/*
 * Fills ColourItemSource with palette rows whose DTOs each carry a delegate to SetColour, and
 * SetColour forwards the picked colour to ColourSelectedAction. Nothing is copied into the rows
 * except that delegate, so the rows and the caller's callback stay linked only through this view
 * model. ColourSelectedAction can be assigned before or after Init, because it is looked up only
 * when a colour is tapped. The two properties notify bindings through RaisePropertyChanged only
 * when the value really changes.
 */
using System;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;
using static Countdown.Mobile.Core.Localisation.Strings;
using Countdown.Mobile.Core.Enumerations;

namespace Countdown.Mobile.Core.ViewModels
{
    /// <summary>
    /// Colour picker dialog: shows the palette as rows of four colours and hands the chosen colour
    /// back through ColourSelectedAction.
    /// </summary>
    public class ColourSelectorViewModel : BaseViewModel
    {
        public override string Title => ColourSelectorViewModelTitle;
        public string ConfirmButtonTitle => OK;
        public string CancelButtonTitle => Localisation.Strings.Close;

        private MvxObservableCollection<ColourItemViewModelDto> colourItemSource;
        public MvxObservableCollection<ColourItemViewModelDto> ColourItemSource
        {
            get { return colourItemSource; }
            set
            {
                // The static Equals compares references for the collection, so assigning the same
                // instance again raises no notification, while assigning a new collection with
                // identical rows does.
                if (Equals(colourItemSource, value))
                {
                    return;
                }
                colourItemSource = value;
                RaisePropertyChanged(nameof(ColourItemSource));
            }
        }

        private Action<EventColour> colourSelectedAction;

        public Action<EventColour> ColourSelectedAction
        {
            get { return colourSelectedAction; }
            set
            {
                // For delegates, Equals compares target and method, so assigning a new delegate
                // for the same method on the same object counts as unchanged and raises nothing.
                if (Equals(colourSelectedAction, value))
                {
                    return;
                }
                colourSelectedAction = value;
                RaisePropertyChanged(nameof(ColourSelectedAction));
            }
        }

        /// <summary>
        /// Builds five rows of four, twenty colours in all. Every row routes taps through
        /// SetColour, so the callback set later by the caller is the one that runs.
        /// </summary>
        public void Init()
        {
            // The array order is the order the rows appear in, since the collection is built
            // straight from it.
            var items = new[]
            {
                new ColourItemViewModelDto
                {
                    ColourOne = EventColour.MD_Red_500_F44336,
                    ColourTwo = EventColour.MD_Pink_500_E91E63,
                    ColourThree = EventColour.MD_Purple_500_9C27B0,
                    ColourFour = EventColour.MD_Deep_Purple_500_673AB7,
                    SetColourAction = SetColour,
                },

                new ColourItemViewModelDto
                {
                    ColourOne = EventColour.MD_Indigo_500_3F51B5,
                    ColourTwo = EventColour.MD_Blue_500_2196F3,
                    ColourThree = EventColour.MD_Light_Blue_500_03A9F4,
                    ColourFour = EventColour.MD_Cyan_500_00BCD4,
                    SetColourAction = SetColour,
                },

                new ColourItemViewModelDto
                {
                    ColourOne = EventColour.MD_Teal_500_009688,
                    ColourTwo = EventColour.MD_Green_500_4CAF50,
                    ColourThree = EventColour.MD_Light_Green_500_8BC34A,
                    ColourFour = EventColour.MD_Lime_500_CDDC39,
                    SetColourAction = SetColour,
                },

                new ColourItemViewModelDto
                {
                    ColourOne = EventColour.MD_Yellow_500_FFEB3B,
                    ColourTwo = EventColour.MD_Amber_500_FFC107,
                    ColourThree = EventColour.MD_Orange_500_FF9800,
                    ColourFour = EventColour.MD_Deep_Orange_500_FF5722,
                    SetColourAction = SetColour,
                },

                new ColourItemViewModelDto
                {
                    ColourOne = EventColour.MD_Brown_500_795548,
                    ColourTwo = EventColour.MD_Grey_500_9E9E9E,
                    ColourThree = EventColour.MD_Blue_Grey_500_607D8B,
                    ColourFour = EventColour.MD_Black_500_000000,
                    SetColourAction = SetColour,
                }
            };

            // A fresh collection replaces any earlier one, so calling Init a second time rebuilds
            // the rows instead of appending another twenty colours.
            ColourItemSource = new MvxObservableCollection<ColourItemViewModelDto>(items);
        }

        /// <summary>
        /// Does nothing if no callback has been assigned yet.
        /// </summary>
        protected void SetColour(EventColour colour)
        {
            // The property is read at tap time, so whichever callback is current when the user
            // picks a colour is the one that gets it.
            ColourSelectedAction?.Invoke(colour);
        }
    }
}
