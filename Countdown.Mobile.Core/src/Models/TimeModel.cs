using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Models.DataTransferObjects;
using NodaTime;
using NodaTime.Text;

namespace Countdown.Mobile.Core.Models
{
    /// <summary>
    /// The curated zones as choices labelled with their UTC offset now, ordered by that offset.
    /// </summary>
    public class TimeModel : BaseModel, ITimeModel
    {
        /// <summary>
        /// The sign is always written, so five hours behind UTC labels as "(UTC-05:00)" and five
        /// and a half ahead as "(UTC+05:30)".
        /// </summary>
        private static readonly OffsetPattern OffsetPattern = OffsetPattern.CreateWithInvariantCulture("+HH:mm");

        public Task<ZoneModelDto[]> GetTimeZoneCities()
        {
            return Task.FromResult(ToZones(CuratedZoneService.GetCities()));
        }

        public Task<ZoneModelDto[]> GetTimeZones()
        {
            return Task.FromResult(ToZones(CuratedZoneService.GetZones()));
        }

        private ZoneModelDto[] ToZones(IDictionary<string, string> zones)
        {
            // One instant serves every zone, so labels and order agree even across a
            // daylight-saving change; a key Tzdb lacks throws.
            var now = Clock.GetCurrentInstant();
            return zones
                .Select(zone => new { zone, offset = DateTimeZoneProviders.Tzdb[zone.Key].GetUtcOffset(now) })
                .OrderBy(z => z.offset)
                .ThenBy(z => z.zone.Value)
                .Select(z => new ZoneModelDto(z.zone.Key, z.zone.Value, $"(UTC{OffsetPattern.Format(z.offset)})"))
                .ToArray();
        }
    }
}
