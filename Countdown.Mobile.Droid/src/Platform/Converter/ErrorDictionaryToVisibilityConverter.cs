/*
 * Shows an error label only when the map of field name to messages has an entry for the field
 * named by the converter parameter. It uses the same lookup as ErrorDictionaryToStringConverter,
 * so the label's text and its visibility agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class ErrorDictionaryToVisibilityConverter : MvxValueConverter<IDictionary<string, string[]>, ViewStates>
    {
        protected override ViewStates Convert(IDictionary<string, string[]> value, Type targetType, object parameter, CultureInfo culture)
        {
            // Gone is the default, which covers a missing parameter or a missing key.
            var visibility = ViewStates.Gone;

            if (value == null || value.Count == 0)
            {
                visibility = ViewStates.Gone;
            }
            else if (!string.IsNullOrEmpty(parameter as string) && value.ContainsKey(parameter as string))
            {
                visibility = ViewStates.Visible;
            }

            return visibility;
        }
    }
}
