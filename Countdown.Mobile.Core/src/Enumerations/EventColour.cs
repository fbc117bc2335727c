/*
 * Lists the colours an event can take: twenty Material Design 500-shade colours, whose names carry
 * their hex values, plus a marker for events on hold.
 */
using System.ComponentModel;

namespace Countdown.Mobile.Core.Enumerations
{
    public enum EventColour
    {
        /// <summary>
        /// Values 0 to 19 are explicit and have no gaps, but Pink holds 0, so a default EventColour
        /// is Pink.
        /// </summary>
        MD_Blue_Grey_500_607D8B = 1,
        MD_Pink_500_E91E63 = 0,
        MD_Purple_500_9C27B0 = 2,
        MD_Deep_Purple_500_673AB7 = 3,
        MD_Indigo_500_3F51B5 = 4,
        MD_Blue_500_2196F3 = 5,
        MD_Light_Blue_500_03A9F4 = 6,
        MD_Cyan_500_00BCD4 = 7,
        MD_Teal_500_009688 = 8,
        MD_Green_500_4CAF50 = 9,
        MD_Light_Green_500_8BC34A = 10,
        MD_Lime_500_CDDC39 = 11,
        MD_Yellow_500_FFEB3B = 12,
        MD_Amber_500_FFC107 = 13,
        MD_Orange_500_FF9800 = 14,
        MD_Deep_Orange_500_FF5722 = 15,
        MD_Brown_500_795548 = 16,
        MD_Grey_500_9E9E9E = 17,
        MD_Red_500_F44336 = 18,
        MD_Black_500_000000 = 19,
        /// <summary>
        /// Event_Hold sits at int.MaxValue, far outside the palette's range.
        /// </summary>
        [Description("Used to show 'event on-hold' badge")]
        Event_Hold = int.MaxValue
    }
}
