/*
 * One validation failure, pairing the checked property's name with the message for it.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
	public class ValidationErrorDto
	{
		public ValidationErrorDto(string propertyName, string errorMessage)
		{
			this.PropertyName = propertyName;
			this.ErrorMessage = errorMessage;
		}

		public string ErrorMessage { get; }

		public string PropertyName { get; }
	}
}
