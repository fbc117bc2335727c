using Android.Views;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Adapters;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace Countdown.Mobile.Droid.Platform
{
    /// <summary>
    /// Tells the template selector which kind of list item layout to choose.
    /// </summary>
    public enum TemplateSelectorMode
    {
        AboutView,
        EventListItem
    }

}
