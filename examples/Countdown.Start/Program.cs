// The start: does Android's part at launch on the stand-in host. It points HOME at the data
// folder (the app's personal folder, where events.json is kept), starts the launcher activity,
// runs the main loop and prints what the screen shows.
// Usage: Countdown.Start [data folder, default ./countdown-data] [seconds, default 3]
using System;
using System.IO;
using Android;
using Android.Support.Design.Widget;
using Countdown.Mobile.Droid;

var data = Path.GetFullPath(args.Length > 0 ? args[0] : "countdown-data");
var seconds = args.Length > 1 ? int.Parse(args[1]) : 3;
Directory.CreateDirectory(data);
Environment.SetEnvironmentVariable("HOME", data);

AndroidHost.Start<SplashScreen>();
AndroidHost.Run(TimeSpan.FromSeconds(1));
Console.WriteLine(AndroidHost.DescribeScreen());

AndroidHost.Run(TimeSpan.FromSeconds(Math.Max(0, seconds - 1)));
Console.WriteLine();
Console.WriteLine(AndroidHost.DescribeScreen());

var tabs = AndroidHost.TopActivity?.FindViewById<TabLayout>(Countdown.Mobile.Droid.Resource.Id.tabs);
if (tabs != null)
{
    tabs.SelectTab(1);
    Console.WriteLine();
    Console.WriteLine(AndroidHost.DescribeScreen());
}
foreach (var toast in AndroidHost.Toasts)
{
    Console.WriteLine($"toast: {toast}");
}
