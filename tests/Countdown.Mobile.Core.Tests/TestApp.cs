/*
 * Builds a complete core app for one test: a new MvvmCross container with the messenger and JSON
 * plugins, an in-memory file store, a settable clock, and one Platform object answering for every
 * platform service. Platform records what would be started or closed, so tests can assert on it.
 * The file store can hold reads back through its Reading task. Static helpers build event DTOs and
 * items with fixed defaults.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Countdown.Mobile.Core;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Models.DataTransferObjects;
using Countdown.Mobile.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;
using NodaTime;
using Xunit;

// The IoC container is one for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Countdown.Mobile.Core.Tests
{
    public class FixedClock : IClock
    {
        /// <summary>
        /// The clock is settable so a test can move time at any point; anything holding this clock
        /// sees the change at once.
        /// </summary>
        public Instant Now { get; set; }
        public Instant GetCurrentInstant() => Now;
    }

    public class MemoryFileService : IFileService
    {
        public Dictionary<string, string> Files { get; } = new Dictionary<string, string>();
        /// <summary>
        /// GetFile awaits this task first, so a test can put an unfinished task here to keep loads
        /// pending until it completes that task.
        /// </summary>
        public Task Reading { get; set; } = Task.CompletedTask;
        /// <summary>
        /// A missing file reads as an empty JSON array, so a new store loads with no events.
        /// </summary>
        public async Task<string> GetFile(string fileName) { await Reading; return Files.TryGetValue(fileName, out var text) ? text : "[]"; }
        /// <summary>
        /// Each write replaces the whole file text and completes immediately.
        /// </summary>
        public Task SaveFile(string fileName, string fileContent) { Files[fileName] = fileContent; return Task.CompletedTask; }
    }

    public class Platform : IApplicationTimeZone, ISendMailService, IUrlOpenService, IDeviceInformationService, IMvxViewPresenter
    {
        /// <summary>
        /// This is the zone the add form defaults to; ViewModelTests sets an unknown id here and
        /// the form falls back to Europe/London.
        /// </summary>
        public string TimeZoneId { get; set; } = "Europe/Brussels";
        public string DisplayName => TimeZoneId;
        public bool CanSendMail => true;
        string IDeviceInformationService.Platform => "Test";
        public string AppRatingUrl => "https://example.com/rate";
        public string WebsitePage => "https://example.com/site";
        public List<string> Started { get; } = new List<string>();
        public List<object> Closed { get; } = new List<object>();
        public void LaunchEmailTask(string recipient, string subject, string defaultMessage) => Started.Add($"mailto:{recipient}?{subject}");
        public void Open(string url) => Started.Add(url);
        /// <summary>
        /// Showing a view model only records its type name; TestApp.Show builds view models through
        /// the loader instead.
        /// </summary>
        public void Show(MvxViewModelRequest request) => Started.Add(request.ViewModelType.Name);
        public void Close(IMvxViewModel viewModel) => Closed.Add(viewModel);
    }

    /// <summary>
    /// Joins the core as a platform's setup does, with this test's clock, files and platform
    /// services.
    /// </summary>
    public class TestApp
    {
        public FixedClock Clock { get; } = new FixedClock { Now = Instant.FromUtc(2027, 1, 4, 12, 0) };
        public MemoryFileService Files { get; } = new MemoryFileService();
        public Platform Platform { get; } = new Platform();

        public TestApp()
        {
            // A new container is set up for every TestApp, so no registrations carry over from
            // earlier tests; property injection is turned on for all properties.
            MvxSimpleIoCContainer.Initialize(new MvxIocOptions { PropertyInjectorOptions = MvxPropertyInjectorOptions.All });
            new MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>().Run();
            new MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>().Run();
            // The file store and platform services are already registered by the time
            // App.Initialize runs.
            Mvx.RegisterSingleton<IFileService>(Files);
            Mvx.RegisterSingleton<IApplicationTimeZone>(Platform);
            Mvx.RegisterSingleton<ISendMailService>(Platform);
            Mvx.RegisterSingleton<IUrlOpenService>(Platform);
            Mvx.RegisterSingleton<IDeviceInformationService>(Platform);
            Mvx.RegisterSingleton<IMvxViewPresenter>(Platform);
            new App().Initialize();
            // The fixed clock is registered after App.Initialize, so it is the last IClock
            // registration and the one resolved from then on.
            Mvx.RegisterSingleton<IClock>(Clock);
        }

        /// <summary>
        /// The model is resolved on each use, so this always gives the model registered in the
        /// current test's container.
        /// </summary>
        public IEventModel Events => Mvx.Resolve<IEventModel>();

        /// <summary>
        /// MvxViewModelLoader constructs the view model and passes it the parameters, with no view
        /// or presenter involved.
        /// </summary>
        public T Show<T>(Dictionary<string, string> parameters = null) where T : class, IMvxViewModel
            => (T)new MvxViewModelLoader().LoadViewModel(new MvxViewModelRequest(typeof(T), parameters));

        public static EventModelDto Event(string title, int year, int month, int day, bool recurring = false, string zone = "Europe/London", NotificationOffset offset = NotificationOffset.Disable)
            => new EventModelDto { Title = title, Year = year, Month = month, Day = day, Hour = 12, TimeZoneId = zone, TimeZoneValue = "London", IsRecurring = recurring, NotificationOffset = offset };

        public EventItemModel Item(string title, int year, int month, int day, int hour = 12, string zone = "Europe/London", NotificationOffset offset = NotificationOffset.Disable)
            => new EventItemModel("1", title, year, month, day, hour, 0, zone, "London", "(UTC+00:00)", EventColour.MD_Red_500_F44336, null, false, false, title, offset) { Clock = Clock };
    }
}
