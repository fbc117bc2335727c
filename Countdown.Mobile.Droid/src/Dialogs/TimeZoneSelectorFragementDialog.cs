/*
 * Shows a time zone picker as an alert dialog whose body is a layout bound to its view model,
 * under a styled title view built in code. Creating the dialog initialises the view model and
 * hooks its TimeZoneSelectedAction to DialogDismiss. Choosing a zone hands that zone's DTO to
 * ParentCallback and closes the dialog. Cancel closes it without a callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System;

namespace Countdown.Mobile.Droid.Dialogs
{
    public class TimeZoneSelectorFragementDialog : MvxDialogFragment<TimeZoneSelectorViewModel>
    {
        public Action<ZoneViewModelDto> ParentCallback { get; set; }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
			// This must run before BindingInflate so the layout's bindings resolve against the
			// view model.
			EnsureBindingContextSet(savedState);

            var view = this.BindingInflate(Resource.Layout.fragment_timezone_selector, null);

			var builder = new Android.App.AlertDialog.Builder(Activity);

            var titleView = new TextView(this.Context);
            titleView.SetTextSize(ComplexUnitType.Sp, 20f);
            titleView.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            titleView.Gravity = GravityFlags.Center;
            var titleLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            titleLayout.SetMargins(0, 20, 0, 20);
            titleView.SetPadding(0, 10, 0, 10);
            titleView.LayoutParameters = titleLayout;
            titleView.Text = ViewModel.Title;

			builder.SetCustomTitle(titleView);
			builder.SetView(view);

			// A no-op handler is enough, because the alert button dismisses the dialog on its own.
			builder.SetNegativeButton(ViewModel.CancelButtonTitle, (s, a) => { });

			ViewModel.Init();
            // Selection is routed here, so a tap in the list both reports the zone and closes the
            // dialog.
            ViewModel.TimeZoneSelectedAction = DialogDismiss;

			return builder.Create();
        }

        private void DialogDismiss(ZoneViewModelDto zone)
        {
            ParentCallback?.Invoke(zone);
            Dismiss();
        }
    }
}
