/*
 * Sets up the app at startup by registering the clock, curated zone, time and event services as
 * lazily built singletons in the MvvmCross container. It then names RootViewModel as the first
 * screen.
 */
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.Models;
using Countdown.Mobile.Core.Services;
using Countdown.Mobile.Core.ViewModels;
using FluentValidation.Resources;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using NodaTime;

namespace Countdown.Mobile.Core {
	public class App : MvxApplication {
		public override void Initialize()
		{
			//global services
			Mvx.LazyConstructAndRegisterSingleton<IClock, ClockService>();
			// Lazy registration builds each service only when it is first resolved, so the order
			// of these lines does not decide the order of construction.
			Mvx.LazyConstructAndRegisterSingleton<ICuratedZoneService, CuratedZoneService>();
			Mvx.LazyConstructAndRegisterSingleton<ITimeModel, TimeModel>();
			Mvx.LazyConstructAndRegisterSingleton<IEventModel, EventModel>();
			
			RegisterAppStart<RootViewModel>();		
		}
	}
}
