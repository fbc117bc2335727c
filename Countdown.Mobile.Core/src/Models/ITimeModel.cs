/*
 * Asynchronously supplies lists of time zones and time zone cities as ZoneModelDto arrays.
 */
using System.Threading.Tasks;
using Countdown.Mobile.Core.Models.DataTransferObjects;

namespace Countdown.Mobile.Core.Models
{
    public interface ITimeModel
    {
        Task<ZoneModelDto[]> GetTimeZoneCities();
        Task<ZoneModelDto[]> GetTimeZones();
    }
}
