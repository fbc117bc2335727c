namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
	using System.Collections.Generic;

	/// <summary>
	/// The outcome of a validation, with an overall flag and the individual errors.
	/// </summary>
	public class ValidationResultDto
	{
		public ValidationResultDto(bool isValid, IEnumerable<ValidationErrorDto> errors)
		{
			this.IsValid = isValid;
			// The sequence is kept as given, so a lazy query is run again each time Errors is
			// enumerated.
			this.Errors = errors;
		}
		public IEnumerable<ValidationErrorDto> Errors { get; }

		public bool IsValid { get; }
	}
}
