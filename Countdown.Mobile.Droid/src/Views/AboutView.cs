using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using Countdown.Mobile.Droid.Platform;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using CoreStrings = Countdown.Mobile.Core.Localisation.Strings;

namespace Countdown.Mobile.Droid.Views
{
    /// <summary>
    /// The about screen: the grouped items as one list with group headers; clearing events asks
    /// for confirmation first.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AboutView : BaseView<AboutViewModel>
    {
        protected override int LayoutId
            => Resource.Layout.AboutView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.aboutlistview);
            // Without the list in the layout, no header selector is set and the rest of the setup
            // still runs.
            if (recyclerView != null)
            {
                recyclerView.ItemTemplateSelector = new IsGroupHeaderTemplateSelector<AboutItemDto>(TemplateSelectorMode.AboutView);
            }

            var set = this.CreateBindingSet<AboutView, AboutViewModel>();
            set.Bind(Progress).For(p => p.Visible).To(vm => vm.IsBusy);
            set.Apply();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Set once the view model exists, so it can ask this activity to confirm; the view
            // model supplies the question and the clearing to run.
            ViewModel.ClearEventsConfirmation = ShowClearEventsConfirmation;
        }

        private void ShowClearEventsConfirmation(string question, Action clearEvents)
        {
            var builder = new AlertDialog.Builder(this);

            builder.SetMessage(question);
            builder.SetPositiveButton(CoreStrings.Confirm, (sender, args) => clearEvents());
            // Cancel only closes the dialog; events are cleared only through the confirm button.
            builder.SetNegativeButton(CoreStrings.Cancel, (sender, args) => { });

            builder.Create().Show();
        }
    }
}
