using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Messages;
using Countdown.Mobile.Core.Models.DataTransferObjects;
using Countdown.Mobile.Core.Services;
using MvvmCross.Platform.Platform;

namespace Countdown.Mobile.Core.Models
{
    /// <summary>
    /// Keeps every event as one JSON array in a file of the app's personal folder. The file is read
    /// once; after that the events are answered from memory. Each change is written at once and
    /// published as an EventsUpdatedMessage carrying all events.
    /// </summary>
    public class EventModel : BaseModel, IEventModel
    {
        public const string EventsFileName = "events.json";

        private readonly IFileService fileService;
        private readonly IMvxJsonConverter jsonConverter;
        private Task<EventModelDto[]> loadedEvents;

        public EventModel(IFileService fileService, IMvxJsonConverter jsonConverter)
        {
            this.fileService = fileService;
            this.jsonConverter = jsonConverter;
        }

        public Task<EventModelDto[]> LoadEventDtos()
        {
            return loadedEvents ?? (loadedEvents = ReadEventDtos());
        }

        private async Task<EventModelDto[]> ReadEventDtos()
        {
            var content = await fileService.GetFile(EventsFileName);
            return string.IsNullOrWhiteSpace(content)
                ? new EventModelDto[0]
                : jsonConverter.DeserializeObject<EventModelDto[]>(content) ?? new EventModelDto[0];
        }

        public async Task<EventItemModel[]> LoadEvents()
        {
            return (await LoadEventDtos()).Select(ToItem).ToArray();
        }

        public async Task<EventItemModel> GetEvent(string identifier)
        {
            return (await LoadEvents()).FirstOrDefault(e => e.Id == identifier);
        }

        /// <summary>
        /// A new event gets an id; an event with a stored id replaces the stored one. A recurring
        /// event must be in the future.
        /// </summary>
        public async Task<SaveEventSatus> SaveEvent(EventModelDto eventModelDto)
        {
            if (eventModelDto.IsRecurring && ToItem(eventModelDto).IsPastEvent)
            {
                return SaveEventSatus.FailedPastRecurring;
            }

            if (string.IsNullOrEmpty(eventModelDto.Id))
            {
                eventModelDto.Id = Guid.NewGuid().ToString();
            }

            var events = (await LoadEventDtos()).Where(e => e.Id != eventModelDto.Id).ToList();
            events.Add(eventModelDto);
            await Store(events);
            return SaveEventSatus.Saved;
        }

        public async Task DeleteEvent(string id)
        {
            var events = (await LoadEventDtos()).ToList();
            var deleted = events.FirstOrDefault(e => e.Id == id);
            events.Remove(deleted);
            await Store(events);

            if (deleted != null)
            {
                Messenger.Publish(new ToastRequiredMessage(this)
                {
                    Message = $"\"{deleted.Title}\" deleted",
                    ToastType = ToastType.EventDeleted
                });
            }
        }

        /// <summary>
        /// Removes upcoming events and every recurring event.
        /// </summary>
        public Task ClearFutureEvents()
        {
            return Remove(e => e.IsRecurring || !e.IsPastEvent);
        }

        /// <summary>
        /// Removes one-off events whose time has come.
        /// </summary>
        public Task ClearPastEvents()
        {
            return Remove(e => !e.IsRecurring && e.IsPastEvent);
        }

        /// <summary>
        /// Only an event that needs attention changes: a recurring one moves on by whole years
        /// until it is upcoming again, a one-off one is marked as seen and so moves to the past.
        /// </summary>
        public async Task ActionEvent(EventItemModel eventModel)
        {
            if (eventModel == null || !eventModel.AttentionRequired)
            {
                return;
            }

            var events = (await LoadEventDtos()).ToList();
            var stored = events.FirstOrDefault(e => e.Id == eventModel.Id);
            if (stored == null)
            {
                return;
            }

            if (stored.IsRecurring)
            {
                var years = 1;
                while (ToItemMovedOn(stored, years).IsPastEvent)
                {
                    years++;
                }
                var date = new NodaTime.LocalDate(stored.Year, stored.Month, stored.Day).PlusYears(years);
                stored.Year = date.Year;
                stored.Month = date.Month;
                stored.Day = date.Day;
            }
            else
            {
                stored.Actioned = true;
            }

            await Store(events);
        }

        private async Task Remove(Func<EventItemModel, bool> predicate)
        {
            var events = await LoadEventDtos();
            await Store(events.Where(e => !predicate(ToItem(e))).ToList());
        }

        private async Task Store(List<EventModelDto> events)
        {
            loadedEvents = Task.FromResult(events.ToArray());
            await fileService.SaveFile(EventsFileName, jsonConverter.SerializeObject(events));
            Messenger.Publish(new EventsUpdatedMessage(this) { Events = events.Select(ToItem).ToArray() });
        }

        private EventItemModel ToItem(EventModelDto dto) => ToItemMovedOn(dto, 0);

        private EventItemModel ToItemMovedOn(EventModelDto dto, int addYears)
        {
            var date = new NodaTime.LocalDate(dto.Year, dto.Month, dto.Day).PlusYears(addYears);
            return new EventItemModel(dto.Id, dto.Title, date.Year, date.Month, date.Day, dto.Hour, dto.Minute, dto.TimeZoneId, dto.TimeZoneValue, dto.TimeZoneDescription, dto.Colour, dto.ImageData, dto.IsRecurring, dto.Actioned, dto.Title, dto.NotificationOffset)
            {
                Clock = Clock
            };
        }
    }
}
