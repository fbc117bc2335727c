/*
 * Maps a bound bool to a view state: true shows the view, and false makes it invisible while it
 * still keeps its space in the layout.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class BooleanToHiddenConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
