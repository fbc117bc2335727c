/*
 * Checks the time zone lists that ITimeModel builds from ICuratedZoneService. Every curated zone
 * and city must appear, the zones must be ordered by their UTC offset at the clock's instant, and
 * each zone's offset text must be the one in force at that instant.
 */
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Services;
using MvvmCross.Platform;
using NodaTime;
using Xunit;

namespace Countdown.Mobile.Core.Tests
{
    public class TimeModelTests
    {
        private readonly TestApp app = new TestApp();

        [Fact]
        public async Task EveryCuratedZoneResolvesAndIsOrderedByItsOffsetNow()
        {
            var curated = Mvx.Resolve<ICuratedZoneService>();
            var timeModel = Mvx.Resolve<ITimeModel>();

            var zones = await timeModel.GetTimeZones();
            var cities = await timeModel.GetTimeZoneCities();

            Assert.Equal(curated.GetZones().Count, zones.Length);
            Assert.Equal(curated.GetCities().Count, cities.Length);
            // Offsets are looked up in the tzdb at the fixed clock's instant, 4 January 2027, and
            // must already be in ascending order.
            var offsets = zones.Select(z => DateTimeZoneProviders.Tzdb[z.Id].GetUtcOffset(app.Clock.Now)).ToList();
            Assert.Equal(offsets.OrderBy(o => o), offsets);

            Assert.Contains(zones, z => z.Id == "Europe/London" && z.Value == "London, Dublin" && z.OffsetModifier == "(UTC+00:00)");
            Assert.Contains(zones, z => z.Id == "Asia/Calcutta" && z.OffsetModifier == "(UTC+05:30)");
            Assert.Contains(zones, z => z.Id == "Pacific/Midway" && z.OffsetModifier == "(UTC-11:00)");
        }

        [Fact]
        public async Task TheOffsetIsTheOneInForceNow()
        {
            // On 1 July London is on summer time, so its label reads +01:00 rather than January's
            // +00:00.
            app.Clock.Now = Instant.FromUtc(2027, 7, 1, 0, 0);
            var zones = await Mvx.Resolve<ITimeModel>().GetTimeZones();
            Assert.Equal("(UTC+01:00)", zones.Single(z => z.Id == "Europe/London").OffsetModifier);
        }
    }
}
