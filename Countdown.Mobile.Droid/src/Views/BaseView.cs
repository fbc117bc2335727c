using Android.OS;
using Countdown.Mobile.Droid.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Countdown.Mobile.Droid.Views
{
    /// <summary>
    /// Shared base for the app's screens: shows the layout named by LayoutId, puts the view
    /// model's title on the toolbar, and offers the loading Progress to bind.
    /// </summary>
    public abstract class BaseView<TViewModel> : MvxCachingFragmentCompatActivity<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        protected abstract int LayoutId { get; }

        public Android.Support.V7.Widget.Toolbar Toolbar { get; private set; }

        public BindableProgress Progress { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(LayoutId);

            Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                SupportActionBar.Title = (ViewModel as Core.ViewModels.ITitle)?.Title;
            }

            Progress = new BindableProgress(this);
        }
    }
}
