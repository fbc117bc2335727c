/*
 * Starts the app from the launcher on a prepared Device and reads the root screen it opens. The
 * checks cover the title, the current and past tabs, the countdown rows of stored events, and the
 * messages shown when there are no events.
 */
using System;
using System.Linq;
using Android;
using Android.Support.Design.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Xunit;

namespace Countdown.Mobile.Droid.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheLauncherOpensTheRootScreenWithTheStoredEventsCountingDown()
        {
            var device = new Device(
                Device.Event("Launch", DateTime.UtcNow.AddDays(10).AddHours(3)),
                Device.Event("Moon landing", new DateTime(1969, 7, 20, 20, 17, 0), actioned: true));
            device.Start();

            var root = AndroidHost.TopActivity;
            Assert.Equal("Countdown", root.Title);
            var tabs = root.FindViewById<TabLayout>(Resource.Id.tabs);
            Assert.Equal(new[] { "current", "past" }, tabs.Tabs);

            var current = root.FindViewById<MvxRecyclerView>(Resource.Id.events_list);
            var row = current.GetChildAt(0);
            Assert.Equal("Launch", row.FindViewById<Android.Widget.TextView>(Resource.Id.eventTitle).Text);
            // Stored times drop the seconds, so the time left is just under 10 days 3 hours and
            // the hours read 02.
            Assert.Equal("010", row.FindViewById<Android.Widget.TextView>(Resource.Id.eventDays).Text);
            Assert.Equal("02", row.FindViewById<Android.Widget.TextView>(Resource.Id.eventHours).Text);
            var seconds = row.FindViewById<Android.Widget.TextView>(Resource.Id.eventSeconds).Text;
            // Running the host for 1.2 seconds must move the seconds digits on.
            AndroidHost.Run(TimeSpan.FromSeconds(1.2));
            Assert.NotEqual(seconds, row.FindViewById<Android.Widget.TextView>(Resource.Id.eventSeconds).Text);

            tabs.SelectTab(1);
            var screen = AndroidHost.DescribeScreen();
            Assert.Contains("- Moon landing", screen);
            Assert.DoesNotContain("Launch", screen);
        }

        [Fact]
        public void WithNoEventsEachTabShowsItsEmptyMessage()
        {
            new Device().Start();

            // An empty store shows a separate message on each tab.
            Assert.Contains(Core.Localisation.Strings.EmptyEventListMessage, AndroidHost.DescribeScreen());
            AndroidHost.TopActivity.FindViewById<TabLayout>(Resource.Id.tabs).SelectTab(1);
            Assert.Contains(Core.Localisation.Strings.EmptyPastEventListMessage, AndroidHost.DescribeScreen());
        }
    }
}
