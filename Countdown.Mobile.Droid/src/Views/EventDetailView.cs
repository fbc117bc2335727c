/*
 * Shows one event on a full screen and keeps its details current: while the activity is resumed, a
 * Handler calls Update every 50 ms so the view model rebinds the details, and a pause stops the
 * loop. The background image is decoded from the view model's Base64 ImageData on each resume and
 * whenever the view model invokes RenderBackgroundImage, and the bitmaps are freed on each pause.
 * A double tap toggles the edit controls and re-anchors the detail panel with constraint sets. The
 * menu offers edit and a confirmed delete, both run through view model commands.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Platform;
using Countdown.Mobile.Droid.Platform.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using CoreStrings = Countdown.Mobile.Core.Localisation.Strings;

namespace Countdown.Mobile.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class EventDetailView : BaseView<EventDetailViewModel>
    {
        /// <summary>
        /// Created on first use by the GestureDetector property.
        /// </summary>
        private GestureDetector gestureDetector;

        /// <summary>
        /// Runs Update on the UI thread's queue; it lives from the first OnResume until OnDestroy.
        /// </summary>
        private Handler timer;
        /// <summary>
        /// Set on pause so that an Update already running ends the loop instead of posting itself
        /// again.
        /// </summary>
        private bool stopTimer;

        /// <summary>
        /// Drawable that wraps bitmap for the background; both are freed by CleanBitmaps and
        /// rebuilt by SetBackgroundImage.
        /// </summary>
        private BitmapDrawable bitmapDrawable;

        private Bitmap bitmap;

        /// <summary>
        /// The listener calls SwitchDetailVisibility on a double tap.
        /// </summary>
        public GestureDetector GestureDetector
        {
            get
            {
                return gestureDetector
                       ??
                       (
                        gestureDetector = new GestureDetector(this, new GestureListener(SwitchDetailVisibility))
                       );
            }
        }

        protected override int LayoutId
            => Resource.Layout.event_detail_view;

        /// <summary>
        /// Every touch on the activity goes through the gesture detector, whose result tells
        /// Android whether the event was consumed.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
            => GestureDetector.OnTouchEvent(e);

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_event_detail, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.delete_event)
            {
                ShowDeleteDialog();
                return true;
            }

            if (item.ItemId == Resource.Id.edit_event)
            {
                ViewModel?.EditEventCommand?.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Handed to the view model as ToastAction in OnViewModelSet.
        /// </summary>
        internal void MakeToastForEvent(string message)
            => Toast.MakeText(this, message, ToastLength.Long).Show();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // bindings
            var set = this.CreateBindingSet<EventDetailView, EventDetailViewModel>();

            set.Bind(Progress)
                .For(p => p.Visible)
                .To(vm => vm.IsBusy);

            set.Apply();
        }

        /// <summary>
        /// With empty ImageData, this frees the bitmaps, removes both backgrounds and lays out for
        /// no image. Otherwise it decodes the Base64 string into a bitmap, shows it behind a
        /// half-transparent detail panel and lays out for an image. Exceptions are traced, not
        /// rethrown.
        /// </summary>
        protected void SetBackgroundImage()
        {
            // Traced at error level on every call, so the entry shows in error logs even when
            // nothing fails.
            MvxTrace.Instance.Trace(MvxTraceLevel.Error, "SetBackgroundImage", "Enter");

            try
            {
                var background = FindViewById<FrameLayout>(Resource.Id.eventImageBackground);

                var detailLayout = FindViewById<LinearLayout>(Resource.Id.event_detail_layout);

                if (string.IsNullOrEmpty(ViewModel.ImageData))
                {
                    CleanBitmaps();

                    background.Background = null;
                    detailLayout.Background = null;

                    ResetView(false);

                    return;
                }

                Func<int, Color> getColor;

                // The Resources.GetColor overload that takes a theme exists from API 23; older
                // versions use the one-argument overload.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    getColor = res => Application.Context.Resources.GetColor(res, Application.Context.ApplicationContext.Theme);
                }
                else
                {
                    getColor = res => Application.Context.Resources.GetColor(res);
                }

                try
                {
                    var options = new BitmapFactory.Options
                    {
                        InPurgeable = true
                    };

                    // A malformed Base64 string throws FormatException here; it is caught below,
                    // and bitmapDrawable keeps whatever it held before.
                    var bytes = Convert.FromBase64String(ViewModel.ImageData);

                    bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options);

                    bitmapDrawable = new BitmapDrawable(Resources, bitmap);

                    // SetBackgroundColor replaces the panel's background with a colour drawable,
                    // and alpha 128 of 255 then makes it about half transparent over the image.
                    detailLayout.SetBackgroundColor(getColor(Resource.Color.transparent_bg));
                    detailLayout.Background.SetAlpha(128);
                }
                catch (Exception exception)
                {
                    MvxTrace.Instance.Trace(MvxTraceLevel.Error, "Convert", exception.Message);
                }

                // If decoding failed, the background keeps the last image decoded since the last
                // pause, or none; the layout is still reset for an image.
                if (bitmapDrawable != null)
                {
                    background.Background = bitmapDrawable;
                }

                ResetView(true);
            }
            catch (Exception exception)
            {
                MvxTrace.Instance.Trace(MvxTraceLevel.Error, "Convert", exception.Message);
            }
        }

        /// <summary>
        /// With an image, the detail panel is pinned to the parent's top and bottom; without one,
        /// only its bottom constraint is cleared, and its other constraints stay. Either way the
        /// edit controls are made visible again, undoing an earlier double-tap hide.
        /// </summary>
        protected void ResetView(bool hasImage)
        {
            var backgroundLayout = FindViewById<ConstraintLayout>(Resource.Id.backgroundLayout);

            var set = new ConstraintSet();
            // Clone copies the layout's current constraints, so applying the set changes only the
            // constraints edited below.
            set.Clone(backgroundLayout);

            if (hasImage)
            {
                set.Connect(Resource.Id.event_detail_layout, (int)OrientationStyle.Top,
                    ConstraintSet.ParentId, (int)OrientationStyle.Top, 0);

                set.Connect(Resource.Id.event_detail_layout, (int)OrientationStyle.Bottom,
                    ConstraintSet.ParentId, (int)OrientationStyle.Bottom, 0);
            }
            else
            {
                set.Clear(Resource.Id.event_detail_layout, (int)OrientationStyle.Bottom);
            }

            var editOption = FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.edit_event_grid_layout);
            if (editOption != null)
            {
                editOption.Visibility = ViewStates.Visible;
            }

            var editLabel = FindViewById<TextView>(Resource.Id.edit_event_label);
            if (editLabel != null)
            {
                editLabel.Visibility = ViewStates.Visible;
            }

            set.ApplyTo(backgroundLayout);
        }

        /// <summary>
        /// Removing callbacks drops a queued Update, and stopTimer stops one already running from
        /// posting again.
        /// </summary>
        protected override void OnPause()
        {
            timer?.RemoveCallbacksAndMessages(null);
            stopTimer = true;

            // Bitmaps are freed on every pause and rebuilt in OnResume; the background lets go of
            // its drawable first, so it never draws a freed bitmap.
            FindViewById<FrameLayout>(Resource.Id.eventImageBackground).Background = null;
            CleanBitmaps();

            base.OnPause();
        }

        /// <summary>
        /// Restarts the update loop and redraws the image that OnPause freed; the Handler is
        /// created once and reused on later resumes.
        /// </summary>
        protected override void OnResume()
        {
            if (timer == null)
            {
                timer = new Handler();
            }

            stopTimer = false;
            // Post queues the first Update; it runs after this lifecycle call returns.
            timer.Post(Update);

            SetBackgroundImage();

            base.OnResume();
        }

        /// <summary>
        /// Drops any pending Update and disposes the Handler; a failure there is traced and then
        /// rethrown.
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                timer?.RemoveCallbacksAndMessages(null);
                timer?.Dispose();
                timer = null;
            }
            catch (Exception exception)
            {
                MvxTrace.Instance.Trace(MvxTraceLevel.Error, "OnDestroy", exception.Message);
                throw;
            }

            base.OnDestroy();
        }

        /// <summary>
        /// Each tick asks the view model to rebind, then schedules the next tick 50 ms later unless
        /// the loop is stopped, which gives about 20 refreshes a second.
        /// </summary>
        protected void Update()
        {
            ViewModel.BindEventDetails();

            if (!stopTimer)
            {
                timer?.PostDelayed(Update, 50);
            }
        }

        /// <summary>
        /// Deletion happens only from the positive button; the negative button just closes the
        /// dialog.
        /// </summary>
        protected void ShowDeleteDialog()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetMessage(CoreStrings.DeleteEventQuestion);
            builder.SetPositiveButton(CoreStrings.Confirm, (sender, args) => { ViewModel?.DeleteEventCommand?.Execute(); });
            builder.SetNegativeButton(CoreStrings.Cancel, (sender, args) => { });

            builder.Create().Show();
        }

        /// <summary>
        /// A double tap toggles the edit label and the edit controls separately. When the controls
        /// are hidden, the panel's bottom constraint is cleared. When they show and an image
        /// exists, the panel's bottom is pinned to the parent's bottom, as in ResetView.
        /// </summary>
        protected void SwitchDetailVisibility()
        {
            var editOption = FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.edit_event_grid_layout);
            var editLabel = FindViewById<TextView>(Resource.Id.edit_event_label);

            if (editLabel != null)
            {
                editLabel.Visibility = editLabel.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
            }

            if (editOption != null)
            {
                editOption.Visibility = editOption.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                // either nothing visible sets bottom constraint to null
                if (editOption.Visibility == ViewStates.Gone)
                {
                    var backgroundLayout = FindViewById<ConstraintLayout>(Resource.Id.backgroundLayout);

                    var set = new ConstraintSet();
                    set.Clone(backgroundLayout);
                    set.Clear(Resource.Id.event_detail_layout, (int)OrientationStyle.Bottom);

                    set.ApplyTo(backgroundLayout);
                }
                else // or if when the edit event or delete event are visible attaches bottom of background to parent bottom
                {
                    // Without an image the bottom stays unconstrained, which matches
                    // ResetView(false).
                    if (!string.IsNullOrEmpty(ViewModel.ImageData))
                    {
                        var backgroundLayout = FindViewById<ConstraintLayout>(Resource.Id.backgroundLayout);

                        var set = new ConstraintSet();
                        set.Clone(backgroundLayout);
                        set.Connect(Resource.Id.event_detail_layout, (int)OrientationStyle.Bottom,
                                             ConstraintSet.ParentId, (int)OrientationStyle.Bottom, 0);
                        set.ApplyTo(backgroundLayout);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the view model callbacks for showing toasts and for redrawing the background
        /// image.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.ToastAction = MakeToastForEvent;
            ViewModel.RenderBackgroundImage = SetBackgroundImage;
        }

        /// <summary>
        /// Recycles and disposes the bitmap field and the drawable's bitmap, then nulls both fields
        /// so the next SetBackgroundImage starts fresh. Each block is null-safe and traces an
        /// ObjectDisposedException instead of stopping, so the later steps still run.
        /// </summary>
        protected void CleanBitmaps()
        {
            try
            {
                bitmap?.Recycle();
                bitmap?.Dispose();
                bitmap = null;
            }
            catch (ObjectDisposedException exception)
            {
                MvxTrace.Instance.Trace(MvxTraceLevel.Error, "CleanBitmaps", exception.Message);
            }

            try
            {
                bitmapDrawable?.Bitmap?.Recycle();
                bitmapDrawable?.Bitmap?.Dispose();
                bitmapDrawable?.DisposeIfDisposable();
                bitmapDrawable = null;
            }
            catch (ObjectDisposedException exception)
            {
                MvxTrace.Instance.Trace(MvxTraceLevel.Error, "CleanBitmaps", exception.Message);
            }

            try
            {
                // Forces a full garbage collection, which happens on every pause because OnPause
                // calls this method.
                System.GC.Collect();
            }
            catch (Exception exception)
            {
                MvxTrace.Instance.Trace(MvxTraceLevel.Error, "CleanBitmapsCollect", exception.Message);
            }
        }

        /// <summary>
        /// OnDown answers true so the detector keeps receiving the touch sequence it needs to spot
        /// a double tap, and the double tap then runs the supplied action.
        /// </summary>
        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly Action switchVisibility;

            public GestureListener(Action switchVisibility)
            {
                this.switchVisibility = switchVisibility;
            }

            public override bool OnDown(MotionEvent e)
            {
                return true;
            }

            public override bool OnDoubleTap(MotionEvent e)
            {
                switchVisibility?.Invoke();
                return true;
            }
        }
    }
}
