// The start: does Android's part at launch on the stand-in host. It points HOME at the data
// folder (the app keeps its events in HOME/Documents/events.json), starts the launcher activity,
// runs the main loop and prints what the screen shows, both tabs of the root screen.
// With commands on standard input, one a line, it then does what the user does and prints the
// screen after each:
//   tap NAME | type NAME TEXT | menu TITLE | press BUTTON | date YYYY-MM-DD | time HH:MM
//   doubletap | back | crop IMAGEFILE | alarm | notification | wait SECONDS
// NAME is a view's id, text or hint, or a colour button's colour, as the screen shows them.
// Usage: Countdown.Start [data folder, default ./countdown-data] [seconds, default 3]
using System;
using System.IO;
using System.Linq;
using Android;
using Android.Support.Design.Widget;
using Com.Theartofdev.Edmodo.Cropper;
using Countdown.Mobile.Droid;

var data = Path.GetFullPath(args.Length > 0 ? args[0] : "countdown-data");
var seconds = args.Length > 1 ? int.Parse(args[1]) : 3;
Directory.CreateDirectory(data);
Environment.SetEnvironmentVariable("HOME", data);

AndroidHost.Start<SplashScreen>();
AndroidHost.Run(TimeSpan.FromSeconds(1));
Show();

AndroidHost.Run(TimeSpan.FromSeconds(Math.Max(0, seconds - 1)));
Show();

var tabs = AndroidHost.TopActivity?.FindViewById<TabLayout>(Countdown.Mobile.Droid.Resource.Id.tabs);
tabs?.SelectTab(1);
Show();
tabs?.SelectTab(0);

if (!Console.IsInputRedirected)
{
    return;
}
string line;
while ((line = Console.ReadLine()) != null)
{
    var parts = line.Trim().Split(' ', 2);
    var rest = parts.Length > 1 ? parts[1] : string.Empty;
    Console.WriteLine($"> {line.Trim()}");
    try
    {
        switch (parts[0])
        {
            case "tap": AndroidUser.Tap(rest); break;
            case "type": AndroidUser.Type(rest.Split(' ', 2)[0], rest.Split(' ', 2)[1]); break;
            case "menu": AndroidUser.Menu(rest); break;
            case "press": AndroidUser.Press(rest); break;
            case "date": var d = DateTime.Parse(rest); AndroidUser.PickDate(d.Year, d.Month, d.Day); break;
            case "time": var t = TimeSpan.Parse(rest); AndroidUser.PickTime(t.Hours, t.Minutes); break;
            case "doubletap": AndroidUser.DoubleTap(); break;
            case "back": AndroidHost.Back(); break;
            case "crop": CropImage.Complete(Path.GetFullPath(rest)); break;
            case "alarm": AndroidHost.DeliverAlarm(AndroidHost.Alarms.First().Intent); break;
            case "notification": AndroidHost.TapNotification(AndroidHost.Notifications.First()); break;
            case "wait": AndroidHost.Run(TimeSpan.FromSeconds(double.Parse(rest))); break;
            case "": continue;
            default: Console.WriteLine($"unknown command: {parts[0]}"); continue;
        }
    }
    catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine($"cannot: {e.Message}");
        continue;
    }
    AndroidHost.Run(TimeSpan.FromSeconds(0.5));
    Show();
}

static void Show()
{
    Console.WriteLine(AndroidHost.DescribeScreen());
    foreach (var toast in AndroidHost.Toasts)
    {
        Console.WriteLine($"toast: {toast}");
    }
    AndroidHost.Toasts.Clear();
    foreach (var intent in AndroidHost.StartedIntents)
    {
        Console.WriteLine($"started: {intent.GetParcelableExtra(Android.Content.Intent.ExtraIntent) ?? intent}");
    }
    AndroidHost.StartedIntents.Clear();
    foreach (var alarm in AndroidHost.Alarms)
    {
        Console.WriteLine($"alarm: {DateTimeOffset.FromUnixTimeMilliseconds(alarm.TriggerAtMillis):u} {alarm.Intent.Intent.GetStringExtra("eventName")}");
    }
    foreach (var notification in AndroidHost.Notifications)
    {
        Console.WriteLine($"notification: {notification.Title} - {notification.Text}");
    }
    Console.WriteLine();
}
