/*
 * Supplies the city and zone lists as dictionaries mapping strings to strings.
 */
using System.Collections.Generic;

namespace Countdown.Mobile.Core.Services
{
    public interface ICuratedZoneService
    {
        IDictionary<string, string> GetCities();
        IDictionary<string, string> GetZones();
    }
}
