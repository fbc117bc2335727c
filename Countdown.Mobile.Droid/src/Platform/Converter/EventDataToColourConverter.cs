/*
 * Turns a boolean from the view model into one of two blue-grey shades for a bound view. The
 * colour resource is resolved with the GetColor overload that suits the device API level.
 */
using System;
using System.Globalization;
using Android.App;
using Android.OS;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class EventDataToColourConverter : MvxValueConverter<bool, Android.Graphics.Color>
    {
        /// <summary>
        /// True gives the darker blue-grey 700 and false gives blue-grey 500.
        /// </summary>
        protected override Android.Graphics.Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            Func<int, Android.Graphics.Color> createColor;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                createColor = delegate (int res)
                {
                    // On API 23 and later the application theme is passed with the lookup.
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

            // The conditional evaluates only one branch, so each call makes a single resource
            // lookup; for example, false resolves material_color_blue_grey_500.
            return value ? createColor(Resource.Color.material_color_blue_grey_700) : createColor(Resource.Color.material_color_blue_grey_500);
        }
    }
}
