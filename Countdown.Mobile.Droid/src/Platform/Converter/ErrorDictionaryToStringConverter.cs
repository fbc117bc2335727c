/*
 * Picks one validation message for a field from a map of field name to messages, using the
 * converter parameter as the field name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class ErrorDictionaryToStringConverter : MvxValueConverter<IDictionary<string, string[]>, string>
    {
        protected override string Convert(IDictionary<string, string[]> value, Type targetType, object parameter, CultureInfo culture)
        {
            string message = string.Empty;

            if (value == null || value.Count == 0)
            {
                message = string.Empty;
            }
            else if (!string.IsNullOrEmpty(parameter as string) && value.ContainsKey(parameter as string))
            {
                // The field's first message is returned. With no parameter or no matching key, the
                // result stays empty.
                message = value[parameter as string].First();
            }

            return message;
        }
    }
}
