// Plain stand-in for the Android device: one main loop that is also the synchronisation context,
// the activity stack, and the records of what the app showed or asked for (toasts, dialogs,
// notifications, started intents, alarms). It keeps state and plays the host's part; it draws
// nothing and sends nothing anywhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android
{
    public static class AndroidHost
    {
        private class Callback
        {
            public long Due;
            public long Sequence;
            public Action Action;
            public object Token;
        }

        private class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => AndroidHost.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
        }

        private static readonly object Gate = new object();
        private static readonly List<Callback> Queue = new List<Callback>();
        private static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
        private static long sequence;

        public const int ScreenWidth = 1080;
        public const int ScreenHeight = 1920;

        public static Assembly AppAssembly { get; private set; }
        public static string ResourceFolder => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string AssetFolder => Path.Combine(AppContext.BaseDirectory, "Assets");

        public static Application Application { get; private set; }
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Activity TopActivity => Activities.LastOrDefault();
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static Dialog ShownDialog => Dialogs.LastOrDefault(d => d.IsShowing);
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Intent> StartedIntents { get; } = new List<Intent>();
        public static List<Notification> Notifications { get; } = new List<Notification>();
        public static List<(PendingIntent Intent, long TriggerAtMillis)> Alarms { get; } = new List<(PendingIntent, long)>();

        /// <summary>
        /// A new start of the app: the app assembly is the launcher's, nothing runs or is recorded
        /// yet, and the calling thread runs the main loop.
        /// </summary>
        public static void Start<TLauncher>() where TLauncher : Activity
        {
            AppAssembly = typeof(TLauncher).Assembly;
            lock (Gate) Queue.Clear();
            Activities.Clear();
            Dialogs.Clear();
            Toasts.Clear();
            StartedIntents.Clear();
            Notifications.Clear();
            Alarms.Clear();
            Application = new Application();
            // As on a device, the app's personal folder exists from the start (on .NET it is
            // HOME/Documents).
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            SynchronizationContext.SetSynchronizationContext(new LoopContext());
            Application.StartActivity(new Intent(Application, typeof(TLauncher)));
        }

        public static void Post(Action action, long delayMillis = 0, object token = null)
        {
            lock (Gate)
            {
                Queue.Add(new Callback { Due = Clock.ElapsedMilliseconds + delayMillis, Sequence = sequence++, Action = action, Token = token });
                Monitor.PulseAll(Gate);
            }
        }

        public static void RemoveCallbacks(object token)
        {
            lock (Gate) Queue.RemoveAll(c => token == null || ReferenceEquals(c.Token, token));
        }

        /// <summary>
        /// Runs the main loop on the calling thread for the given time.
        /// </summary>
        public static void Run(TimeSpan duration) => RunUntil(() => false, duration);

        /// <summary>
        /// Runs the main loop until the condition holds, checked after each callback, or the time is
        /// up; tells whether the condition came true.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            SynchronizationContext.SetSynchronizationContext(new LoopContext());
            var end = Clock.ElapsedMilliseconds + (long)timeout.TotalMilliseconds;
            while (!condition())
            {
                Callback next;
                lock (Gate)
                {
                    var now = Clock.ElapsedMilliseconds;
                    if (now >= end)
                    {
                        return false;
                    }
                    next = Queue.Where(c => c.Due <= now).OrderBy(c => c.Due).ThenBy(c => c.Sequence).FirstOrDefault();
                    if (next == null)
                    {
                        var wake = Queue.Select(c => c.Due).DefaultIfEmpty(end).Min();
                        Monitor.Wait(Gate, (int)Math.Max(1, Math.Min(wake, end) - now));
                        continue;
                    }
                    Queue.Remove(next);
                }
                next.Action();
            }
            return true;
        }

        /// <summary>
        /// Runs what is due now, then a little longer for work that other threads hand back.
        /// </summary>
        public static void Settle(int millis = 300) => Run(TimeSpan.FromMilliseconds(millis));

        public static string ResourceName(string kind, int id)
        {
            return ResourceClass(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name
                ?? throw new Android.Content.Res.Resources.NotFoundException($"No {kind} resource {id}");
        }

        public static int ResourceId(string kind, string name)
        {
            var field = ResourceClass(kind)?.GetField(name) ?? throw new Android.Content.Res.Resources.NotFoundException($"No {kind} resource named {name}");
            return (int)field.GetRawConstantValue();
        }

        /// <summary>
        /// A nested class (Layout, Id, Color, ...) of the app's Resource class.
        /// </summary>
        private static Type ResourceClass(string kind)
            => AppAssembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).GetNestedType(kind);

        /// <summary>
        /// The alarm manager's broadcast: the receiver named by the alarm's intent gets it.
        /// </summary>
        public static void DeliverAlarm(PendingIntent alarm)
        {
            Alarms.RemoveAll(a => a.Intent.Equals(alarm));
            var receiver = (BroadcastReceiver)Activator.CreateInstance(alarm.Intent.Component);
            receiver.OnReceive(Application, alarm.Intent);
        }

        /// <summary>
        /// The user taps a posted notification: its content intent is started.
        /// </summary>
        public static void TapNotification(Notification notification)
        {
            Notifications.Remove(notification);
            notification.ContentIntent?.Send();
        }

        /// <summary>
        /// The back key: the shown dialog is cancelled, else the top activity handles it.
        /// </summary>
        public static void Back()
        {
            if (ShownDialog != null)
            {
                ShownDialog.Cancel();
                return;
            }
            TopActivity?.OnBackPressed();
        }

        /// <summary>
        /// The text of what the screen shows: the top activity's visible views and the shown dialog.
        /// </summary>
        public static string DescribeScreen()
        {
            var lines = new List<string>();
            var activity = TopActivity;
            if (activity != null)
            {
                lines.Add($"[{activity.GetType().Name}] {activity.Title}");
                activity.ContentView?.Describe(lines, 1);
            }
            var dialog = ShownDialog;
            if (dialog != null)
            {
                lines.Add($"[{dialog.GetType().Name}]");
                dialog.Describe(lines);
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
