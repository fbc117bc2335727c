/*
 * Resolves an EventColour to a Material colour resource and returns it as an Android Color for
 * binding. Each call first picks a lookup delegate by API level, then looks up the pink default.
 * The switch then replaces that default with the colour for the matching value, so listed values
 * cost two resource lookups while unlisted ones keep the first.
 */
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
            // The delegate takes a colour resource id, so the switch below stays the same for both
            // API branches.
            Func<int, Android.Graphics.Color> createColor;
            // The check runs on each call, so the lookup path matches the device the app is
            // running on.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                createColor = delegate (int res)
                {
                    // Colours are resolved against the application context's theme, not any
                    // activity's, so a colour that depends on theme attributes takes the app-level
                    // value.
                    return Application.Context.Resources.GetColor(res, Application.Context.ApplicationContext.Theme);
                };
            }
            else
            {
                createColor = delegate (int res)
                {
                    // This overload takes no theme and is reached only below API 23.
                    return Application.Context.Resources.GetColor(res);
                };
            }

            // Pink is the default for any value not listed below.
            var eventColour = createColor(Resource.Color.material_color_pink_500);
            // Example: MD_Teal_500_009688 matches its case and gives material_color_teal_500,
            // replacing the pink looked up above. A value with no case, such as a number cast to
            // EventColour, falls out of the switch and stays pink.
            switch (value)
            {
                case EventColour.MD_Red_500_F44336:
                    eventColour = createColor(Resource.Color.material_color_red_500);
                    break;
                case EventColour.MD_Deep_Purple_500_673AB7:
                    eventColour = createColor(Resource.Color.material_color_deep_purple_500);
                    break;
                case EventColour.MD_Purple_500_9C27B0:
                    eventColour = createColor(Resource.Color.material_color_purple_500);
                    break;
                // This case resolves the same resource as the default, so pink gives the same
                // result whether or not it is listed.
                case EventColour.MD_Pink_500_E91E63:
                    eventColour = createColor(Resource.Color.material_color_pink_500);
                    break;
                case EventColour.MD_Indigo_500_3F51B5:
                    eventColour = createColor(Resource.Color.material_color_indigo_500);
                    break;
                case EventColour.MD_Blue_500_2196F3:
                    eventColour = createColor(Resource.Color.material_color_blue_500);
                    break;
                case EventColour.MD_Light_Blue_500_03A9F4:
                    eventColour = createColor(Resource.Color.material_color_light_blue_500);
                    break;
                case EventColour.MD_Cyan_500_00BCD4:
                    eventColour = createColor(Resource.Color.material_color_cyan_500);
                    break;
                case EventColour.MD_Teal_500_009688:
                    eventColour = createColor(Resource.Color.material_color_teal_500);
                    break;
                case EventColour.MD_Green_500_4CAF50:
                    eventColour = createColor(Resource.Color.material_color_green_500);
                    break;
                case EventColour.MD_Light_Green_500_8BC34A:
                    eventColour = createColor(Resource.Color.material_color_light_green_500);
                    break;
                case EventColour.MD_Lime_500_CDDC39:
                    eventColour = createColor(Resource.Color.material_color_lime_500);
                    break;
                case EventColour.MD_Yellow_500_FFEB3B:
                    eventColour = createColor(Resource.Color.material_color_yellow_500);
                    break;
                case EventColour.MD_Amber_500_FFC107:
                    eventColour = createColor(Resource.Color.material_color_amber_500);
                    break;
                case EventColour.MD_Orange_500_FF9800:
                    eventColour = createColor(Resource.Color.material_color_orange_500);
                    break;
                case EventColour.MD_Deep_Orange_500_FF5722:
                    eventColour = createColor(Resource.Color.material_color_deep_orange_500);
                    break;
                case EventColour.MD_Brown_500_795548:
                    eventColour = createColor(Resource.Color.material_color_brown_500);
                    break;
                case EventColour.MD_Grey_500_9E9E9E:
                    eventColour = createColor(Resource.Color.material_color_grey_500);
                    break;
                case EventColour.MD_Blue_Grey_500_607D8B:
                    eventColour = createColor(Resource.Color.material_color_blue_grey_500);
                    break;
                case EventColour.MD_Black_500_000000:
                    // Each case sets the variable and then breaks, so no value runs on into the
                    // next assignment.
                    eventColour = createColor(Resource.Color.material_color_black_500);
                    break;
                // The on-hold badge maps to black_1000, which is separate from Black's black_500.
                case EventColour.Event_Hold:
                    eventColour = createColor(Resource.Color.material_color_black_1000);
                    break;
            }
            // The result is the colour value itself, not a resource id, so callers need no further
            // lookup.
            return eventColour;
        }
    }
}
