using System;
using Android.App;
using Countdown.Mobile.Core.ViewModels;
using Countdown.Mobile.Droid.Dialogs;
using MvvmCross.Platform;

namespace Countdown.Mobile.Droid.Views
{
    /// <summary>
    /// Shared by the add and edit screens: the date, time and time-zone pickers, each handing the
    /// choice to the view model through SetDate, SetTime and SetTimeZone.
    /// </summary>
    public abstract class BaseEventDetailsView<TViewModel> : BaseView<TViewModel>
        where TViewModel : BaseEventDetailsViewModel
    {
        /// <summary>
        /// Opens at the chosen date, or today when none is chosen yet; Android counts months from
        /// zero.
        /// </summary>
        protected void OnChooseDateButtonClick(object sender, EventArgs e)
        {
            var date = ViewModel.EventDate == null ? DateTime.Today : new DateTime(ViewModel.Year, ViewModel.Month, ViewModel.Day);
            new DatePickerDialog(this, (s, args) => ViewModel.SetDate(args.Year, args.MonthOfYear + 1, args.DayOfMonth), date.Year, date.Month - 1, date.Day).Show();
        }

        protected void OnChooseTimeButtonClick(object sender, EventArgs e)
        {
            var time = ViewModel.EventTime == null ? DateTime.Now : DateTime.Today.AddHours(ViewModel.Hour).AddMinutes(ViewModel.Minute);
            new TimePickerDialog(this, (s, args) => ViewModel.SetTime(args.HourOfDay, args.Minute), time.Hour, time.Minute, true).Show();
        }

        protected void TimeZoneEditTextClick(object sender, EventArgs e)
        {
            ShowTimeZoneDialog();
        }

        protected void ShowTimeZoneDialog()
        {
            var dialog = new TimeZoneSelectorFragementDialog
            {
                ViewModel = Mvx.IocConstruct<TimeZoneSelectorViewModel>(),
                ParentCallback = ViewModel.SetTimeZone
            };
            dialog.Show(SupportFragmentManager, "TimeZoneDialog");
        }
    }
}
