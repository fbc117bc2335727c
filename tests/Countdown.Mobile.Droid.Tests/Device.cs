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

        public void Start()
        {
            AndroidHost.Start<SplashScreen>();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is Views.RootView && AndroidHost.ShownDialog == null, TimeSpan.FromSeconds(10)));
        }

        public static EventModelDto Event(string title, DateTime utc, bool actioned = false)
            => new EventModelDto { Id = title, Title = title, Year = utc.Year, Month = utc.Month, Day = utc.Day, Hour = utc.Hour, Minute = utc.Minute, TimeZoneId = "Etc/UTC", TimeZoneValue = "UTC", Actioned = actioned };
    }
}
