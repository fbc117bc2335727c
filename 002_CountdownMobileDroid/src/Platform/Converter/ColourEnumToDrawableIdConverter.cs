using System;
using Countdown.Mobile.Core.Enumerations;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class ColourEnumToDrawableIdConverter : MvxValueConverter<EventColour, int>
    {
        protected override int Convert(EventColour value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // None, and any value not listed, gets the padlock icon instead of a bolt.
            switch (value)
            {
                case EventColour.Red:
                    return Resource.Drawable.ic_action_red_bolt;
                case EventColour.DeepPurple:
                    return Resource.Drawable.ic_action_deep_purple_bolt;
                case EventColour.Purple:
                    return Resource.Drawable.ic_action_purple_bolt;
                case EventColour.Pink:
                    return Resource.Drawable.ic_action_pink_bolt;
                case EventColour.Indigo:
                    return Resource.Drawable.ic_action_indigo_bolt;
                case EventColour.Blue:
                    return Resource.Drawable.ic_action_blue_bolt;
                case EventColour.LightBlue:
                    return Resource.Drawable.ic_action_light_blue_bolt;
                case EventColour.Cyan:
                    return Resource.Drawable.ic_action_cyan_bolt;
                case EventColour.Teal:
                    return Resource.Drawable.ic_action_teal_bolt;
                case EventColour.Green:
                    return Resource.Drawable.ic_action_green_bolt;
                case EventColour.LightGreen:
                    return Resource.Drawable.ic_action_light_green_bolt;
                case EventColour.Lime:
                    return Resource.Drawable.ic_action_lime_bolt;
                case EventColour.Yellow:
                    return Resource.Drawable.ic_action_yellow_bolt;
                case EventColour.Amber:
                    return Resource.Drawable.ic_action_amber_bolt;
                case EventColour.Orange:
                    return Resource.Drawable.ic_action_orange_bolt;
                case EventColour.DeepOrange:
                    return Resource.Drawable.ic_action_deep_orange_bolt;
                case EventColour.Brown:
                    return Resource.Drawable.ic_action_brown_bolt;
                case EventColour.Grey:
                    return Resource.Drawable.ic_action_grey_bolt;
                case EventColour.BlueGrey:
                    return Resource.Drawable.ic_action_blue_grey_bolt;
                case EventColour.Black:
                    return Resource.Drawable.ic_action_black_bolt;
                default:
                    return Resource.Drawable.ic_action_ssl_padlock;
            }
        }
    }
}
