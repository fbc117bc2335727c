using System;
using System.IO;
using System.Linq;
using Android;
using Countdown.Mobile.Core.Models.DataTransferObjects;
using Newtonsoft.Json;
using Xunit;

// HOME and the host are one for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Countdown.Mobile.Droid.Tests
{
    /// <summary>
    /// A phone for one test: its own HOME, the events stored there, and the app started from the
    /// launcher as Android does.
    /// </summary>
    public class Device
    {
        public Device(params EventModelDto[] events)
        {
            Home = Path.Combine(Path.GetTempPath(), "countdown-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            File.WriteAllText(Path.Combine(personal, "events.json"), JsonConvert.SerializeObject(events));
        }

        public string Home { get; }

        /// <summary>
        /// The stored events. The app writes the file on a worker thread, so a read that meets it
        /// half written is tried again.
        /// </summary>
        public EventModelDto[] Stored
        {
            get
            {
                var path = Path.Combine(Home, "Documents", "events.json");
                for (var tries = 1; tries < 50; tries++)
                {
                    try
                    {
                        var events = JsonConvert.DeserializeObject<EventModelDto[]>(File.ReadAllText(path));
                        if (events != null)
                        {
                            return events;
                        }
                    }
                    catch (JsonException)
                    {
                    }
                    System.Threading.Thread.Sleep(20);
                }
                return JsonConvert.DeserializeObject<EventModelDto[]>(File.ReadAllText(path));
            }
        }

        public static string Screen => AndroidHost.DescribeScreen();

        /// <summary>
        /// Does what the user does, then lets the app answer.
        /// </summary>
        public static void Do(Action action)
        {
            action();
            AndroidHost.Settle();
        }

        public static void WaitFor(Func<bool> condition, int seconds = 5)
            => Assert.True(AndroidHost.RunUntil(condition, TimeSpan.FromSeconds(seconds)), Screen);

        public static void WaitForScreen<TActivity>() => WaitFor(() => AndroidHost.TopActivity is TActivity && AndroidHost.ShownDialog == null);

        public static T View<T>(int id) where T : Android.Views.View => AndroidHost.TopActivity.FindViewById<T>(id);

        public void Start()
        {
            AndroidHost.Start<SplashScreen>();
            WaitForScreen<Views.RootView>();
        }

        public static EventModelDto Event(string title, DateTime utc, bool actioned = false, string image = null)
            => new EventModelDto { Id = title, Title = title, Year = utc.Year, Month = utc.Month, Day = utc.Day, Hour = utc.Hour, Minute = utc.Minute, TimeZoneId = "Etc/UTC", TimeZoneValue = "UTC", Actioned = actioned, ImageData = image, Colour = Core.Enumerations.EventColour.MD_Red_500_F44336 };

        /// <summary>
        /// A 1x1 PNG image.
        /// </summary>
        public const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
    }
}
