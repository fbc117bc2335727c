// Plain stand-in for Android.App: activities on the host's stack with their lifecycle, options
// menus and results; dialogs with pressable buttons; pending intents, alarms and notifications,
// which the host records.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public class Application : ContextWrapper
    {
        public static Context Context => AndroidHost.Application;
    }

    public class Activity : ContextWrapper
    {
        public Intent Intent { get; private set; }
        public virtual string Title { get; set; }
        public View ContentView { get; private set; }
        public MenuInflater MenuInflater { get; } = new MenuInflater();
        public IMenu OptionsMenu { get; private set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public bool IsFinishing { get; private set; }
        public bool IsResumed { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
            IsResumed = true;
        }

        protected virtual void OnPause()
        {
            IsResumed = false;
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual void OnBackPressed() => Finish();

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);


        /// <summary>
        /// As on a device, the activity ends after the current callback returns.
        /// </summary>
        public void Finish() => AndroidHost.Post(FinishNow);

        /// <summary>
        /// The user picks the options menu item with this id.
        /// </summary>
        public bool SelectMenuItem(int itemId) => OnOptionsItemSelected(OptionsMenu.Items.First(i => i.ItemId == itemId));

        /// <summary>
        /// The user touches the screen.
        /// </summary>
        public bool Touch(MotionEventActions action)
            => OnTouchEvent(MotionEvent.Obtain(0, Environment.TickCount64, action, AndroidHost.ScreenWidth / 2, AndroidHost.ScreenHeight / 2, 0));

        /// <summary>
        /// A result for this activity, as a picker activity gives it.
        /// </summary>
        public void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal static void Launch(Intent intent)
        {
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                AndroidHost.StartedIntents.Add(intent);
                return;
            }

            AndroidHost.Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;

                var below = AndroidHost.TopActivity;
                if (below != null && below.IsResumed)
                {
                    below.OnPause();
                }
                AndroidHost.Activities.Add(activity);
                activity.OnCreate(null);
                if (activity.IsFinishing)
                {
                    return;
                }
                activity.OnResume();
                var menu = new Menu();
                if (activity.OnCreateOptionsMenu(menu))
                {
                    activity.OptionsMenu = menu;
                }
                if (below != null && below.GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().Any(a => a.NoHistory))
                {
                    below.FinishNow();
                }
            });
        }

        private void FinishNow()
        {
            if (IsFinishing && !AndroidHost.Activities.Contains(this))
            {
                return;
            }
            IsFinishing = true;
            var wasTop = AndroidHost.TopActivity == this;
            if (IsResumed)
            {
                OnPause();
            }
            OnDestroy();
            AndroidHost.Activities.Remove(this);

            var top = AndroidHost.TopActivity;
            if (wasTop && top != null)
            {
                top.OnResume();
            }
        }
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Dialog : Java.Lang.Object
    {
        public bool IsShowing { get; private set; }

        public virtual void Show()
        {
            IsShowing = true;
            if (!AndroidHost.Dialogs.Contains(this))
            {
                AndroidHost.Dialogs.Add(this);
            }
        }

        public void Hide() => IsShowing = false;

        public virtual void Dismiss()
        {
            IsShowing = false;
            AndroidHost.Dialogs.Remove(this);
        }

        public void Cancel() => Dismiss();

        public virtual void Describe(List<string> lines)
        {
        }
    }

    public class AlertDialog : Dialog
    {
        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetCustomTitle(View customTitleView) { dialog.TitleView = customTitleView; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[DialogButtonType.Positive] = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[DialogButtonType.Negative] = (text, handler);
                return this;
            }

            public AlertDialog Create() => dialog;
        }

        public AlertDialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public View TitleView { get; private set; }
        public View View { get; private set; }
        public string Message { get; private set; }
        public Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; }
            = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();

        public void SetMessage(string message) => Message = message;

        /// <summary>
        /// The user presses a button: its handler runs and the dialog closes.
        /// </summary>
        public virtual void Press(DialogButtonType which)
        {
            var handler = Buttons[which].Handler;
            Dismiss();
            handler?.Invoke(this, new DialogClickEventArgs((int)which));
        }

        public override void Describe(List<string> lines)
        {
            var title = (TitleView as TextView)?.Text;
            if (!string.IsNullOrEmpty(title)) lines.Add("  " + title);
            if (!string.IsNullOrEmpty(Message)) lines.Add("  " + Message);
            View?.Describe(lines, 1);
            if (Buttons.Count > 0) lines.Add("  " + string.Join(" ", Buttons.OrderBy(b => -(int)b.Key).Select(b => $"[{b.Value.Text}]")));
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }

        private readonly EventHandler<DateSetEventArgs> callBack;

        /// <summary>
        /// Months count from zero, as on Android.
        /// </summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            UpdateDate(year, monthOfYear, dayOfMonth);
            Buttons[DialogButtonType.Positive] = ("OK", (s, e) => this.callBack?.Invoke(this, new DateSetEventArgs(Year, MonthOfYear, DayOfMonth)));
            Buttons[DialogButtonType.Negative] = ("Cancel", null);
        }

        public int Year { get; private set; }
        public int MonthOfYear { get; private set; }
        public int DayOfMonth { get; private set; }

        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            Year = year;
            MonthOfYear = monthOfYear;
            DayOfMonth = dayOfMonth;
        }

        public override void Describe(List<string> lines)
        {
            lines.Add($"  {Year:D4}-{MonthOfYear + 1:D2}-{DayOfMonth:D2}");
            base.Describe(lines);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }

        private readonly EventHandler<TimeSetEventArgs> callBack;

        /// <summary>
        /// is24HourView is ignored in this stub, so the dialog has no 12- or 24-hour mode, while
        /// Android uses it to choose the clock's format.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.callBack = callBack;
            UpdateTime(hourOfDay, minute);
            Buttons[DialogButtonType.Positive] = ("OK", (s, e) => this.callBack?.Invoke(this, new TimeSetEventArgs(HourOfDay, Minute)));
            Buttons[DialogButtonType.Negative] = ("Cancel", null);
        }

        public int HourOfDay { get; private set; }
        public int Minute { get; private set; }

        public void UpdateTime(int hourOfDay, int minute)
        {
            HourOfDay = hourOfDay;
            Minute = minute;
        }

        public override void Describe(List<string> lines)
        {
            lines.Add($"  {HourOfDay:D2}:{Minute:D2}");
            base.Describe(lines);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        CancelCurrent = 0x10000000
    }

    /// <summary>
    /// Two pending intents are the same when they are of the same kind, with the same request
    /// code and the same target class.
    /// </summary>
    public class PendingIntent : Java.Lang.Object
    {
        private readonly bool broadcast;

        private PendingIntent(bool broadcast, int requestCode, Intent intent)
        {
            this.broadcast = broadcast;
            RequestCode = requestCode;
            Intent = intent;
        }

        public int RequestCode { get; }
        public Intent Intent { get; }

        /// <summary>
        /// The context and flags are ignored in this stub: UpdateCurrent and CancelCurrent do not
        /// touch an earlier matching pending intent as they do on Android.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(true, requestCode, intent);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(false, requestCode, intent);

        public void Send()
        {
            if (broadcast)
            {
                AndroidHost.DeliverAlarm(this);
            }
            else
            {
                AndroidHost.Application.StartActivity(Intent);
            }
        }

        /// <summary>
        /// Only the target class of the intents is compared, unlike Android, which also matches
        /// their action, data, type and categories; extras count in neither.
        /// </summary>
        public override bool Equals(object obj)
            => obj is PendingIntent other && other.broadcast == broadcast && other.RequestCode == RequestCode && other.Intent.Component == Intent.Component;

        public override int GetHashCode() => RequestCode;
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        private readonly List<Intent> intents = new List<Intent>();
        private readonly Context context;

        private TaskStackBuilder(Context context)
        {
            this.context = context;
        }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        /// <summary>
        /// Only the last intent is kept, so no back stack is built as Android builds one; with no
        /// intent added this throws.
        /// </summary>
        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags) => PendingIntent.GetActivity(context, requestCode, intents.Last(), flags);
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1
    }

    /// <summary>
    /// Keeps one alarm per pending intent in the host's records.
    /// </summary>
    public class AlarmManager : Java.Lang.Object
    {
        /// <summary>
        /// The alarm type is ignored and the time is only recorded; an earlier alarm for an equal
        /// pending intent is replaced, as on Android.
        /// </summary>
        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Cancel(operation);
            AndroidHost.Alarms.Add((operation, triggerAtMillis));
        }

        public void Cancel(PendingIntent operation) => AndroidHost.Alarms.RemoveAll(a => a.Intent.Equals(operation));
    }

    public enum NotificationPriority
    {
        Default = 0,
        High = 1
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2
    }

    public class Notification : Java.Lang.Object
    {
        public int Id { get; internal set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public int SmallIcon { get; set; }
        public Bitmap LargeIcon { get; set; }
        public bool AutoCancel { get; set; }
        public int Priority { get; set; }
        public int Defaults { get; set; }
    }

    /// <summary>
    /// Posts to the host's records; a notification replaces one with the same id.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
            notification.Id = id;
            AndroidHost.Notifications.RemoveAll(n => n.Id == id);
            AndroidHost.Notifications.Add(notification);
        }
    }
}
