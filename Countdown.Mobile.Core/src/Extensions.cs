/*
 * Turns notification-offset and event-colour enumeration values into localised display names for
 * the UI. Each extension method switches on its value and returns a string from the localisation
 * resources. A value with no case of its own falls back to a neutral name: NotificationNone for
 * offsets and DefaultColour for colours. Neither method throws for an unknown or cast integer
 * value.
 */
using Countdown.Mobile.Core.Enumerations;

namespace Countdown.Mobile.Core {
	public static class Extensions {
		/// <summary>
		/// Disable and any unlisted offset both return NotificationNone. An offset added to the
		/// enumeration without a case here therefore shows as "none".
		/// </summary>
		public static string Name(this NotificationOffset source)
		{
			switch (source)
			{
				case NotificationOffset.Disable:
					return Localisation.Strings.NotificationNone;
				case NotificationOffset.AtTimeOfEvent:
					return Localisation.Strings.NotificationAtTimeOfEvent;
				case NotificationOffset.TenMinutes:
					return Localisation.Strings.Notification10MinutesBefore;
				case NotificationOffset.ThirtyMinutes:
					return Localisation.Strings.Notification30MinutesBefore;
				case NotificationOffset.OneHour:
					return Localisation.Strings.Notification1HourBefore;
				case NotificationOffset.OneDay:
					return Localisation.Strings.Notification1DayBefore;
				default:
					return Localisation.Strings.NotificationNone;
			}
		}

		/// <summary>
		/// Each listed colour returns its own localised name. Any other value, including an integer
		/// cast to EventColour, returns DefaultColour.
		/// </summary>
		public static string Name(this EventColour source)
		{
			switch (source)
			{
				case EventColour.MD_Red_500_F44336:
					return Localisation.Strings.Red;
				case EventColour.MD_Deep_Purple_500_673AB7:
					return Localisation.Strings.Deep_Purple;
				case EventColour.MD_Purple_500_9C27B0:
					return Localisation.Strings.Purple;
				case EventColour.MD_Pink_500_E91E63:
					return Localisation.Strings.Pink;
				case EventColour.MD_Indigo_500_3F51B5:
					return Localisation.Strings.Indigo;
				case EventColour.MD_Blue_500_2196F3:
					return Localisation.Strings.Blue;
				case EventColour.MD_Light_Blue_500_03A9F4:
					return Localisation.Strings.Light_Blue;
				case EventColour.MD_Cyan_500_00BCD4:
					return Localisation.Strings.Cyan;
				case EventColour.MD_Teal_500_009688:
					return Localisation.Strings.Teal;
				case EventColour.MD_Green_500_4CAF50:
					return Localisation.Strings.Green;
				case EventColour.MD_Light_Green_500_8BC34A:
					return Localisation.Strings.Light_Green;
				case EventColour.MD_Lime_500_CDDC39:
					return Localisation.Strings.Lime;
				case EventColour.MD_Yellow_500_FFEB3B:
					return Localisation.Strings.Yellow;
				case EventColour.MD_Amber_500_FFC107:
					return Localisation.Strings.Amber;
				case EventColour.MD_Orange_500_FF9800:
					return Localisation.Strings.Orange;
				case EventColour.MD_Deep_Orange_500_FF5722:
					return Localisation.Strings.Deep_Orange;
				case EventColour.MD_Brown_500_795548:
					return Localisation.Strings.Brown;
				case EventColour.MD_Grey_500_9E9E9E:
					return Localisation.Strings.Grey;
				case EventColour.MD_Blue_Grey_500_607D8B:
					return Localisation.Strings.Blue_Grey;
				case EventColour.MD_Black_500_000000:
					return Localisation.Strings.Black;
				// The fallback keeps the colour picker and labels from showing an empty name for
				// values outside the listed palette.
				default:
					return Localisation.Strings.DefaultColour;
			}

		}
	}
}
