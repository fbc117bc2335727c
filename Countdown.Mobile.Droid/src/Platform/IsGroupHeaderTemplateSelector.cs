/*
 * Chooses a recycler row layout for each item, using the layout resource id itself as the view
 * type. A mode decides whether the items are treated as about items or as event list items.
 */
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using Countdown.Mobile.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace Countdown.Mobile.Droid.Platform
{
    public enum TemplateSelectorMode
    {
        AboutView,
        EventListItem
    }

    public class IsGroupHeaderTemplateSelector<T> : MvxTemplateSelector<T> where T: class
    {
        private readonly TemplateSelectorMode mode;

        public IsGroupHeaderTemplateSelector(TemplateSelectorMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// View types are layout ids, so the layout id is returned unchanged.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }

        protected override int SelectItemViewType(T forItemObject)
        {
            switch (mode)
            {
                case TemplateSelectorMode.AboutView:
                    var aboutItem = forItemObject as AboutItemDto;
                    // Header about items, such as those added by the flattening converter, get the
                    // group header layout. Every other item, including an object of another type,
                    // gets the plain about item layout.
                    if (aboutItem != null && aboutItem.ItemType == AboutItemType.Header)
                    {
                        return Resource.Layout.AboutGroupHeaderItemLayout;
                    }
                    else
                    {
                        return Resource.Layout.AboutItemLayout;
                    }
                case TemplateSelectorMode.EventListItem:
                    CompactEventViewModel listItem = forItemObject as CompactEventViewModel;
                    // Items that are not compact event view models, or that are flagged as dummy,
                    // get the empty placeholder layout.
                    if(listItem != null && !listItem.IsDummy)
                    {
                        return Resource.Layout.ListItem;
                    }
                    else
                    {
                        return Resource.Layout.DummyEmptyViewItem;
                    }
                default:
                    return 0;
            }
        }
    }
}
