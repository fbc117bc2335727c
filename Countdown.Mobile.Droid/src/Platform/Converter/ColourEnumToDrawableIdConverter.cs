/*
 * Maps an EventColour to the drawable resource id of a bolt icon in the matching colour, so a
 * binding can set an image by id. Values with no bolt fall back to a padlock icon.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class ColourEnumToDrawableIdConverter : MvxValueConverter<EventColour, int>
    {
        /// <summary>
        /// The result is a resource id from the generated Resource class, not a loaded Drawable, so
        /// the bound view does the loading.
        /// </summary>
        protected override int Convert(EventColour value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The on-hold badge, and any value not listed, gets the padlock icon instead of a bolt.
            switch (value)
            {
                // Each case returns at once, so the order of the cases does not change the result.
                case EventColour.MD_Red_500_F44336:
                    return Resource.Drawable.ic_action_red_bolt;
                case EventColour.MD_Deep_Purple_500_673AB7:
                    return Resource.Drawable.ic_action_deep_purple_bolt;
                case EventColour.MD_Purple_500_9C27B0:
                    return Resource.Drawable.ic_action_purple_bolt;
                case EventColour.MD_Pink_500_E91E63:
                    return Resource.Drawable.ic_action_pink_bolt;
                case EventColour.MD_Indigo_500_3F51B5:
                    return Resource.Drawable.ic_action_indigo_bolt;
                case EventColour.MD_Blue_500_2196F3:
                    return Resource.Drawable.ic_action_blue_bolt;
                case EventColour.MD_Light_Blue_500_03A9F4:
                    return Resource.Drawable.ic_action_light_blue_bolt;
                case EventColour.MD_Cyan_500_00BCD4:
                    // Example: MD_Cyan_500_00BCD4 gives ic_action_cyan_bolt, which has the same
                    // colour name as material_color_cyan_500 in the colour converter.
                    return Resource.Drawable.ic_action_cyan_bolt;
                case EventColour.MD_Teal_500_009688:
                    return Resource.Drawable.ic_action_teal_bolt;
                case EventColour.MD_Green_500_4CAF50:
                    return Resource.Drawable.ic_action_green_bolt;
                case EventColour.MD_Light_Green_500_8BC34A:
                    return Resource.Drawable.ic_action_light_green_bolt;
                case EventColour.MD_Lime_500_CDDC39:
                    return Resource.Drawable.ic_action_lime_bolt;
                case EventColour.MD_Yellow_500_FFEB3B:
                    return Resource.Drawable.ic_action_yellow_bolt;
                case EventColour.MD_Amber_500_FFC107:
                    return Resource.Drawable.ic_action_amber_bolt;
                case EventColour.MD_Orange_500_FF9800:
                    return Resource.Drawable.ic_action_orange_bolt;
                case EventColour.MD_Deep_Orange_500_FF5722:
                    return Resource.Drawable.ic_action_deep_orange_bolt;
                case EventColour.MD_Brown_500_795548:
                    return Resource.Drawable.ic_action_brown_bolt;
                case EventColour.MD_Grey_500_9E9E9E:
                    return Resource.Drawable.ic_action_grey_bolt;
                case EventColour.MD_Blue_Grey_500_607D8B:
                    return Resource.Drawable.ic_action_blue_grey_bolt;
                // Every listed colour, black included, maps one-to-one to a bolt drawable of the
                // same colour name.
                case EventColour.MD_Black_500_000000:
                    return Resource.Drawable.ic_action_black_bolt;
                default:
                    // A number cast to EventColour that matches no member also lands here, so the
                    // converter always returns one of the listed drawable ids.
                    return Resource.Drawable.ic_action_ssl_padlock;
            }
        }
    }
}
