/*
 * Flattens grouped about items into one list for a single recycler. Each group yields a header
 * item built from its title, followed by that group's items in their order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Platform.Converters;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class FlatAboutConverter : MvxValueConverter<ObservableCollection<Group<AboutItemDto>>, ICollection<AboutItemDto>>
    {
        protected override ICollection<AboutItemDto> Convert(ObservableCollection<Group<AboutItemDto>> value, Type targetType, object parameter, CultureInfo culture)
        {
            List<AboutItemDto> flatList = new List<AboutItemDto>();
            foreach (Group<AboutItemDto> group in value)
            {
                // The added header entries carry no action. The template selector picks the header
                // layout when ItemType is Header. Example: two groups with 2 and 3 items give 7
                // entries.
                flatList.Add(new AboutItemDto
                {
                    Text = group.Title,
                    ItemType = AboutItemType.Header,
                    HasAction = false
                });

                foreach (AboutItemDto aboutItem in group.Items)
                {
                    flatList.Add(aboutItem);
                }
            }

            return flatList;
        }
    }
}
