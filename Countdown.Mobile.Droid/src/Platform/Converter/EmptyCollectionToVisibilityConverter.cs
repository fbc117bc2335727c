/*
 * Turns a list of compact event view models into a view state. The result is Gone when the list is
 * null or empty and Visible otherwise, and an optional parameter flips the result.
 */
using System;
using System.Globalization;
using Android.Views;
using Countdown.Mobile.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class EmptyCollectionToVisibilityConverter : MvxValueConverter<MvxObservableCollection<CompactEventViewModel>, ViewStates>
    {
        protected override ViewStates Convert(MvxObservableCollection<CompactEventViewModel> value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = ViewStates.Visible;
            if (value == null || value.Count == 0)
            {
                visibility = ViewStates.Gone;
            }

            if (parameter != null)
            {
                // Any parameter that Convert.ToBoolean reads as true, such as the string "true",
                // inverts the state. A value it cannot convert throws. Example: an empty list with
                // parameter true gives Visible.
                var reversed = System.Convert.ToBoolean(parameter);
                if (reversed)
                {
                    visibility = visibility == ViewStates.Visible
                        ? ViewStates.Gone
                        : ViewStates.Visible;
                }
            }

            return visibility;
        }
    }
}
