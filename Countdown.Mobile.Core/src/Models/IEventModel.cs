/*
 * Asynchronous contract for stored events. Saving a DTO returns a status. Loads return arrays of
 * either items or DTOs. Single events can be fetched by identifier, deleted or actioned, and past
 * or future events can be cleared in bulk.
 */
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models.DataTransferObjects;

namespace Countdown.Mobile.Core.Models
{
    public interface IEventModel
    {
        Task<SaveEventSatus> SaveEvent(EventModelDto eventModelDto);
        Task<EventItemModel[]> LoadEvents();
        Task DeleteEvent(string id);
        Task ClearPastEvents();
        Task ClearFutureEvents();
        Task<EventItemModel> GetEvent(string identifier);
        Task ActionEvent(EventItemModel eventModel);
        Task<EventModelDto[]> LoadEventDtos();
    }
}
