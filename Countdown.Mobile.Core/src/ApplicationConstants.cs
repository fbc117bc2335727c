/*
 * Holds shared constants; AssemblyVersion feeds the About screen's version line.
 */
namespace Countdown.Mobile.Core {
	public class ApplicationConstants {

		public const string AssemblyVersion = "1.1.0";
		public const string AndroidMobileCentreKey = "YOUR-MOBILE-CENTER-APP-SECRET";

	}
}
