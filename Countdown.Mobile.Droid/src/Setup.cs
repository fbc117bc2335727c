using Android.Content;
using Countdown.Mobile.Core.Services;
using Countdown.Mobile.Droid.Platform.Service;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

namespace Countdown.Mobile.Droid
{
    /// <summary>
    /// Joins the core to Android: the platform services, property injection for the models and
    /// view models, and the core's App. The bootstrap plugins and the value converters of this
    /// assembly are loaded by the base.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override MvxApplication CreateApp() => new Core.App();

        protected override MvxIocOptions CreateIocOptions()
            => new MvxIocOptions { PropertyInjectorOptions = MvxPropertyInjectorOptions.All };

        protected override void InitializeFirstChance()
        {
            Mvx.LazyConstructAndRegisterSingleton<IApplicationTimeZone, DroidTimeZoneService>();
            Mvx.LazyConstructAndRegisterSingleton<IFileService, FileService>();
            Mvx.LazyConstructAndRegisterSingleton<ISendMailService, SendMailService>();
            Mvx.LazyConstructAndRegisterSingleton<IUrlOpenService, UrlOpenService>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceInformationService, DeviceInformationService>();
            base.InitializeFirstChance();
        }
    }
}
