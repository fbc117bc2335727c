/*
 * Backs the About screen by building a grouped list and acting on the item the user picks. Init
 * fills ItemSource once with three groups, in this order: about the app, attribution and data. The
 * view binds ItemSourceSelectedCommand, which sends each item's ItemType to mail sending, URL
 * opening or, for the two clear-data items, the confirmation callback the view places in
 * ClearEventsConfirmation. That callback gets a prompt and the clearing method to run if the user
 * agrees. The clearing methods mark the view model busy while the event model deletes events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Services;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels {
	public class AboutViewModel : BaseViewModel {

		#region Fields

		private readonly ISendMailService emailService;
		private readonly IUrlOpenService openUrlService;
		private readonly IEventModel eventModel;
		private readonly IDeviceInformationService deviceInformationService;

		private MvxObservableCollection<Group<AboutItemDto>> itemSource;
		private IMvxCommand itemSourceSelectedCommand;

		/// <summary>
		/// Set by the view. It takes the prompt text and the action to run once the user confirms.
		/// </summary>
		private Action<string, Action> clearEventsConfirmation;
		#endregion

		#region constructor
		public AboutViewModel(ISendMailService emailService, IUrlOpenService openUrlService, IEventModel eventModel, IDeviceInformationService deviceInformationService)
		{
			this.emailService = emailService;
			this.openUrlService = openUrlService;
			this.eventModel = eventModel;
			this.deviceInformationService = deviceInformationService;
		}
		#endregion

		public override string Title
		{
			get {
				return Localisation.Strings.AboutViewTitle;
			}
		}

		public MvxObservableCollection<Group<AboutItemDto>> ItemSource {
			get
			{
				return itemSource;
			}
			set
			{
				// Skips the change notification when the same collection instance is assigned
				// again.
				if (Equals(itemSource, value))
					return;

				itemSource = value;
				RaisePropertyChanged(() => ItemSource);
			}
		}

		public IMvxCommand ItemSourceSelectedCommand
		{
			get
			{
				// Built on first access and cached, so the view always binds to one command
				// instance.
				return itemSourceSelectedCommand ?? (itemSourceSelectedCommand = new MvxCommand<AboutItemDto>(AboutItemSelected));
			}
		}

		public Action<string, Action> ClearEventsConfirmation
		{
			get {
				return clearEventsConfirmation;
			}
			set {
				if (Equals(clearEventsConfirmation, value))
					return;

				clearEventsConfirmation = value;
				RaisePropertyChanged(() => ItemSourceSelectedCommand);
				RaisePropertyChanged(() => ClearEventsConfirmation);
			}
		}

		public void Init()
		{
			// Returns early once the list holds groups, so a repeated Init keeps the existing list
			// instead of adding duplicate sections.
			if (ItemSource != null && ItemSource.Count > 0) {
				return;
			}

			// The local list shadows the field; the order of these Add calls is the order of the
			// sections on screen.
			var itemSource = new List<Group<AboutItemDto>>();

			itemSource.Add(new Group<AboutItemDto>(Localisation.Strings.AboutTheApp, AboutTheAppItems()));
			itemSource.Add(new Group<AboutItemDto>(Localisation.Strings.Attribution, AttributionItems()));
			itemSource.Add(new Group<AboutItemDto>(Localisation.Strings.Data, DataItems()));

			ItemSource = new MvxObservableCollection<Group<AboutItemDto>>(itemSource);
		}

		public void AboutItemSelected(AboutItemDto item)
		{
			// A null selection is ignored.
			if (item == null)
				return;

			switch (item.ItemType) {

				case AboutItemType.SendFeedback:
					emailService.LaunchEmailTask(Localisation.Strings.FeedbackEmail, Localisation.Strings.FeedbackEmailTitle, Localisation.Strings.FeedbackEmailDefault);
					break;
				case AboutItemType.GoogleIcons:
					openUrlService.Open("https://github.com/google/material-design-icons/");
					break;
				case AboutItemType.FontData:
					openUrlService.Open("http://www.styleseven.com/php/get_product.php?product=Digital-7");
					break;
				case AboutItemType.VisitWebsite:
					openUrlService.Open(deviceInformationService.WebsitePage);
					break;
				case AboutItemType.RateTheApp:
					openUrlService.Open(deviceInformationService.AppRatingUrl);
					break;
				case AboutItemType.ClearFutureEvents:
					// With no callback set by the view, the null-conditional call does nothing,
					// and no events are cleared.
					ClearEventsConfirmation?.Invoke(Localisation.Strings.ConfirmClearFutureEvents, ClearFutureEvents);
					break;
				case AboutItemType.ClearPastEvents:
					ClearEventsConfirmation?.Invoke(Localisation.Strings.ConfirmClearPastEvents, ClearPastEvents);
					break;
			}

		}

		/// <summary>
		/// Has the Action shape that ClearEventsConfirmation expects, hence async void. IsBusy is
		/// raised for the 500 ms pause and the clear, then lowered once the clear completes.
		/// </summary>
		internal async void ClearFutureEvents()
		{
			IsBusy = true;

			await Task.Delay(TimeSpan.FromMilliseconds(500));

			await eventModel.ClearFutureEvents();
			IsBusy = false;
		}

		internal async void ClearPastEvents()
		{
			IsBusy = true;

			await Task.Delay(TimeSpan.FromMilliseconds(500));

			await eventModel.ClearPastEvents();
			IsBusy = false;
		}

		/// <summary>
		/// Both data items are always present and act only through the confirmation callback.
		/// </summary>
		internal AboutItemDto[] DataItems()
		{
			return new AboutItemDto[]
			{
				new AboutItemDto
                {
                    Text = Localisation.Strings.ClearFutureEvents,
                    HasAction = true,
                    ItemType = AboutItemType.ClearFutureEvents
                },
				new AboutItemDto
				{
					Text = Localisation.Strings.ClearPastEvents,
					HasAction = true,
					ItemType = AboutItemType.ClearPastEvents
				},
			};
		}

		internal AboutItemDto[] AttributionItems()
		{
			return new AboutItemDto[]
			{
				new AboutItemDto
                {
                    Text = Localisation.Strings.FontData,
                    HasAction = true,
                    ItemType = AboutItemType.FontData
                },
                new AboutItemDto
                {
                    Text = Localisation.Strings.GoogleIcons,
                    HasAction = true,
                    ItemType = AboutItemType.GoogleIcons
                },
            };
		}

		/// <summary>
		/// The version line always comes first and has no action. Feedback appears only when the
		/// device can send mail, and rating only when AppRatingUrl is non-empty. The website link
		/// always comes last. For example, with mail available and an empty rating URL, the list
		/// is: version, feedback, website.
		/// </summary>
		internal AboutItemDto[] AboutTheAppItems()
		{
			var retVal = new List<AboutItemDto>();

			retVal.Add(new AboutItemDto
            {
				Text = String.Format("{0} {1}", Localisation.Strings.AppVersion, ApplicationConstants.AssemblyVersion),
                HasAction = false,
                ItemType = AboutItemType.Generic,
			});


			if (emailService.CanSendMail)
			{
				retVal.Add(new AboutItemDto
                {
                    Text = Localisation.Strings.SendFeedback,
                    HasAction = true,
                    ItemType = AboutItemType.SendFeedback
                });
			}

			if (!string.IsNullOrEmpty(deviceInformationService.AppRatingUrl))
			{
				retVal.Add(new AboutItemDto
                {
                    Text = Localisation.Strings.PleaseRateTheApp,
                    HasAction = true,
                    ItemType = AboutItemType.RateTheApp
                });
			}

			retVal.Add(new AboutItemDto
            {
				Text = Localisation.Strings.WebsiteLink,
				HasAction = true,
				ItemType = AboutItemType.VisitWebsite,
			});

			return retVal.ToArray();
		}
	}
}
