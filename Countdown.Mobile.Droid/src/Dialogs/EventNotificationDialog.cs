/*
 * Shows a notification-type picker as an alert dialog bound to its view model. The view model is
 * initialised with the SelectedEventNotificationType offset. A choice reaches the parent in two
 * ways: through the view model's NotificationSelectedAction, which is pointed at DialogDismiss, or
 * through the Confirm button, which reads the selected item from ItemSource. If an item is found,
 * ParentCallback receives it and the dialog closes. Cancel, or Confirm with nothing selected,
 * invokes ResetCallback instead.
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
using MvvmCross.Droid.Support.V7.RecyclerView;
using System;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using System.Linq;
using MvvmCross.Binding.Droid.BindingContext;

namespace Countdown.Mobile.Droid.Dialogs
{
    public class EventNotificationDialog : MvxDialogFragment<EventNotificationViewModel>
    {
        public Action<EventNotificationType> ParentCallback { get; set; }
        public Action ResetCallback { get; set; }
        /// <summary>
        /// Set this before the dialog is created, because OnCreateDialog passes it to
        /// ViewModel.Init.
        /// </summary>
        public NotificationOffset SelectedEventNotificationType { get; set; }
        
        public override Dialog OnCreateDialog(Bundle savedState)
        {
            EnsureBindingContextSet(savedState);

            var view = this.BindingInflate(Resource.Layout.fragment_event_notification_selector, null);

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

            builder.SetPositiveButton(ViewModel.ConfirmButtonTitle, (s, a) => {
                DialogDismiss();
                        });
			builder.SetNegativeButton(ViewModel.CancelButtonTitle, (s, a) => {
                // Cancel reports no type and only asks the parent to reset.
                ResetCallback?.Invoke();
			});

            ViewModel.Init(SelectedEventNotificationType);

            ViewModel.NotificationSelectedAction = DialogDismiss;

            return builder.Create();
        }

        private void DialogDismiss()
        {
            // Takes the first item with IsSelected set. A null ViewModel or ItemSource, or no
            // selected item, falls through to the else branch.
            if (ViewModel?.ItemSource?.Where(item => item.IsSelected).FirstOrDefault() is EventNotificationType selectedItem)
            {
                DialogDismiss(selectedItem);
            }
            else
            {
                // With nothing selected, ParentCallback is not called. The parent only gets the
                // reset signal, and the button's own handling closes the dialog.
                ResetCallback?.Invoke();
            }
        }

        private void DialogDismiss(EventNotificationType notificationType)
        {
            // The parent is told before Dismiss runs, so it gets the type even as the dialog is
            // torn down.
            ParentCallback?.Invoke(notificationType);
            Dismiss();
        }
    }
}
