/*
 * Shows a colour picker as an alert dialog. Its body is a layout bound to the view model, and its
 * title is a bold, centred text view built in code. When the dialog is created, the view model is
 * initialised and given DialogDismiss as its selection callback. A picked colour therefore goes to
 * ParentCallback, and then the dialog closes. Cancel closes the dialog without calling back.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using System;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Binding.Droid.BindingContext;

namespace Countdown.Mobile.Droid.Dialogs
{
    public class ColourSelectorFragmentDialog : MvxDialogFragment<ColourSelectorViewModel>
    {
        public Action<EventColour> ParentCallback { get; set; }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
			// The binding context must exist before BindingInflate, or the inflated layout has
			// nothing to bind to.
			EnsureBindingContextSet(savedState);

            var view = this.BindingInflate(Resource.Layout.fragment_colour_selector, null);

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

			// The handler is empty because the button closes the dialog by itself, and a cancel
			// sends no colour to the parent.
			builder.SetNegativeButton(ViewModel.CancelButtonTitle, (s, a) => { });

			ViewModel.Init();
			ViewModel.ColourSelectedAction = DialogDismiss;

			return builder.Create();
        }

        private void DialogDismiss(EventColour colour)
        {
            // If ParentCallback is null, a selection still closes the dialog and reports nothing.
            ParentCallback?.Invoke(colour);
            Dismiss();
        }
    }
}
