/*
 * Hosts the root screen: a toolbar with a menu, two tabbed pages for future and past events backed
 * by the root view model's child view models, and a progress dialog bound to its busy flag. While
 * the activity is resumed, a handler calls Update every 500 ms to refresh event details. OnPause
 * stops that loop, and OnResume restarts it and resumes both child view models. The view model
 * also gets a callback for showing a toast when a countdown starts.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Platform;
using Microsoft.Azure.Mobile;
using Microsoft.Azure.Mobile.Analytics;
using Microsoft.Azure.Mobile.Crashes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using BindableProgress = Countdown.Mobile.Droid.Platform.BindableProgress;
using ViewPager = Android.Support.V4.View.ViewPager;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Droid.Views
{
    /// <summary>
    /// The activity is locked to portrait. The listed configuration changes are handled in place,
    /// so rotation or keyboard changes do not recreate the activity and its timer.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class RootView : MvxCachingFragmentCompatActivity<RootViewModel>
    {
        /// <summary>
        /// The handler is created in OnResume on the UI thread, reused across pause and resume, and
        /// disposed in OnDestroy.
        /// </summary>
        private Handler timer;
        /// <summary>
        /// Set in OnPause so that an Update already running does not post itself again after the
        /// pending callbacks were removed.
        /// </summary>
        private bool stopTimer;

        public Android.Support.V7.Widget.Toolbar Toolbar { get; set; }

        public BindableProgress Progress { get; private set; }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.RootMenu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.context_menu_item_about:
                    // The about item runs the view model's command; any other item is also
                    // reported as handled.
                    ViewModel?.ViewAboutEventCommand?.Execute();
                    return true;
            }

            return true;
        }

        internal void MakeToastForNewEvent(string eventTitle)
        {
            // Example: the title Exam gives Countdown started for "Exam".
            string message = string.Format("Countdown started for \"{0}\"", eventTitle);
            Android.Widget.Toast.MakeText(this, message, Android.Widget.ToastLength.Long).Show();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Analytics and crash reporting are started before the base creation runs.
            MobileCenter.Start("YOUR_APP_SECRET",
                   typeof(Analytics), typeof(Crashes));

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RootView);

            Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                SupportActionBar.Title = ViewModel.Title;
            }

            ViewPager viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            if (viewPager != null)
            {
                List<MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo> fragments = new List<MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo>();

                fragments.Add(new MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo(
                    Strings.CurrentEvents, typeof(FutureEventsFragment), ViewModel.FutureEventsViewModel));

                fragments.Add(new MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo(
                    Strings.PastEvents, typeof(PastEventsFragment), ViewModel.PastEventsViewModel));

                // Each FragmentInfo pairs a tab title and fragment type with its child view model,
                // and the caching adapter builds the pages from these.
                viewPager.Adapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, fragments);
            }

            TabLayout tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
            // The tabs take their titles from the pager adapter.
            tabLayout.SetupWithViewPager(viewPager);

            Progress = new BindableProgress(this);

            var set = this.CreateBindingSet<RootView, RootViewModel>();
            // IsBusy drives the progress dialog: true shows it, and false dismisses it.
            set.Bind(Progress).For(p => p.Visible).To(vm => vm.IsBusy);
            set.Apply();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Lets the view model show a toast through this activity.
            ViewModel.ToastAction = MakeToastForNewEvent;
        }

        protected override void OnPause()
        {
            // Removes every pending Update post; the flag below covers an Update already in
            // progress.
            timer?.RemoveCallbacksAndMessages(null);
            this.stopTimer = true;
            base.OnPause();
        }

        protected override void OnResume()
        {
            if (this.timer == null)
            {
                this.timer = new Handler();
            }

            this.stopTimer = false;
            // Queues Update, which then reposts itself; the child view models resume after the
            // timer restarts.
            this.timer.Post(Update);
            ViewModel.PastEventsViewModel.Resume();
            ViewModel.FutureEventsViewModel.Resume();

            base.OnResume();
        }

        protected override void OnDestroy()
        {
            try
            {
                // The handler is null if OnResume never ran.
                this.timer?.RemoveCallbacksAndMessages(null);

                this.timer?.Dispose();
                this.timer = null;
            }
            catch (Exception ex)
            {
                MvxSingleton<IMvxTrace>.Instance.Trace(MvxTraceLevel.Error, nameof(OnDestroy), ex.Message);
                // Rethrowing after logging means base.OnDestroy is skipped when cleanup fails.
                throw;
            }

            base.OnDestroy();
        }

        protected void Update()
        {
            ViewModel.BindEventDetails();

            if (!this.stopTimer)
            {
                // Reposts every 500 ms; the null check covers a handler that OnDestroy has already
                // cleared.
                this.timer?.PostDelayed(Update, 500);
            }
        }
    }
}
