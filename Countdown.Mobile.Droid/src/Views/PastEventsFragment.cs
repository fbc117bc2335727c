/*
 * Builds the list screen for PastEventsViewModel, the same way as the future list but from the
 * past_events layout. The events_list recycler, when present, gets a divider and an
 * IsGroupHeaderTemplateSelector for CompactEventViewModel items in EventListItem mode.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace Countdown.Mobile.Droid.Views
{
    [global::Android.Runtime.Register("countdown.mobile.droid.views.PastEventsFragment")]
    public class PastEventsFragment : MvxFragment<PastEventsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The binding inflate wires the layout's bindings to this fragment's view model; with
            // no parent, the view comes back detached.
            var view = this.BindingInflate(Resource.Layout.past_events, null);

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.events_list);
            recyclerView?.AddItemDecoration(new DividerDecorator(Context, false));

            if (recyclerView != null)
            {
                // The recycler's size is declared independent of item changes.
                recyclerView.HasFixedSize = true;
                recyclerView.ItemTemplateSelector = new IsGroupHeaderTemplateSelector<CompactEventViewModel>(TemplateSelectorMode.EventListItem);
            }

            return view;
        }
    }
}
