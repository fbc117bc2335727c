using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Countdown.Mobile.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;

namespace Countdown.Mobile.Droid.Views
{
    /// <summary>
    /// The add screen: the form is bound in the layout; tapping the date, time or time-zone field
    /// opens its picker.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddEventView : BaseEventDetailsView<AddEventViewModel>
    {
        protected override int LayoutId
            => Resource.Layout.AddEventView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            FindViewById<EditText>(Resource.Id.eventdate)?.WeakSubscribe(nameof(View.Click), OnChooseDateButtonClick);
            FindViewById<EditText>(Resource.Id.eventtime)?.WeakSubscribe(nameof(View.Click), OnChooseTimeButtonClick);
            FindViewById<EditText>(Resource.Id.eventtimezone)?.WeakSubscribe(nameof(View.Click), TimeZoneEditTextClick);
        }
    }
}
