using Countdown.Mobile.Core.Services;
using MvvmCross.Plugins.Messenger;
using NodaTime;

namespace Countdown.Mobile.Core.Models
{
    /// <summary>
    /// Holds shared services as settable properties; the constructor assigns none, so each stays
    /// null until something sets it.
    /// </summary>
    public abstract class BaseModel
    {
        public ICuratedZoneService CuratedZoneService { get; set; }
        public IClock Clock { get; set; }
        public IApplicationTimeZone TimeZoneService { get; set; }
        public IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Protected, so only subclasses can construct it.
        /// </summary>
        protected BaseModel()
        {
        }
    }
}
