using System;
using System.Globalization;
using Android.App;
using Android.OS;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Droid.Views;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class ColourEnumToAndroidColor : MvxValueConverter<EventColour, Android.Graphics.Color>
    {
        /// <summary>
        /// From API 23 the theme-aware GetColor overload is used; older versions use the deprecated
        /// one.
        /// </summary>
        protected override Android.Graphics.Color Convert(EventColour value, Type targetType, object parameter, CultureInfo culture)
        {
            Func<int, Android.Graphics.Color> createColor;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                createColor = delegate (int res)
                {
                    return Application.Context.Resources.GetColor(res, Application.Context.ApplicationContext.Theme);
                };
            }
            else
            {
                createColor = delegate (int res)
                {
                    return Application.Context.Resources.GetColor(res);
                };
            }

            // Pink is the default for any value not listed below.
            var eventColour = createColor(Resource.Color.material_color_pink_500);
            switch (value)
            {
                case EventColour.Red:
                    eventColour = createColor(Resource.Color.material_color_red_500);
                    break;
                case EventColour.DeepPurple:
                    eventColour = createColor(Resource.Color.material_color_deep_purple_500);
                    break;
                case EventColour.Purple:
                    eventColour = createColor(Resource.Color.material_color_purple_500);
                    break;
                case EventColour.Pink:
                    eventColour = createColor(Resource.Color.material_color_pink_500);
                    break;
                case EventColour.Indigo:
                    eventColour = createColor(Resource.Color.material_color_indigo_500);
                    break;
                case EventColour.Blue:
                    eventColour = createColor(Resource.Color.material_color_blue_500);
                    break;
                case EventColour.LightBlue:
                    eventColour = createColor(Resource.Color.material_color_light_blue_500);
                    break;
                case EventColour.Cyan:
                    eventColour = createColor(Resource.Color.material_color_cyan_500);
                    break;
                case EventColour.Teal:
                    eventColour = createColor(Resource.Color.material_color_teal_500);
                    break;
                case EventColour.Green:
                    eventColour = createColor(Resource.Color.material_color_green_500);
                    break;
                case EventColour.LightGreen:
                    eventColour = createColor(Resource.Color.material_color_light_green_500);
                    break;
                case EventColour.Lime:
                    eventColour = createColor(Resource.Color.material_color_lime_500);
                    break;
                case EventColour.Yellow:
                    eventColour = createColor(Resource.Color.material_color_yellow_500);
                    break;
                case EventColour.Amber:
                    eventColour = createColor(Resource.Color.material_color_amber_500);
                    break;
                case EventColour.Orange:
                    eventColour = createColor(Resource.Color.material_color_orange_500);
                    break;
                case EventColour.DeepOrange:
                    eventColour = createColor(Resource.Color.material_color_deep_orange_500);
                    break;
                case EventColour.Brown:
                    eventColour = createColor(Resource.Color.material_color_brown_500);
                    break;
                case EventColour.Grey:
                    eventColour = createColor(Resource.Color.material_color_grey_500);
                    break;
                case EventColour.BlueGrey:
                    eventColour = createColor(Resource.Color.material_color_blue_grey_500);
                    break;
                case EventColour.Black:
                    eventColour = createColor(Resource.Color.material_color_black_500);
                    break;
                // None maps to black_1000, which is separate from Black's black_500.
                case EventColour.None:
                    eventColour = createColor(Resource.Color.material_color_black_1000);
                    break;
            }
            return eventColour;
        }
    }
}
