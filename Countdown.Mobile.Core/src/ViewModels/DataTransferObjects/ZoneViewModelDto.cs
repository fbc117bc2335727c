/*
 * An immutable zone entry holding an id, a value and a description.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
	/// <summary>
	/// As a struct, a default instance has all three strings null.
	/// </summary>
	public struct ZoneViewModelDto
	{
		public ZoneViewModelDto(string id, string value, string description)
		{
			this.Id = id;
			this.Value = value;
			this.Description = description;
		}

		public string Id { get; }

		public string Value { get; }

		public string Description { get; }
	}
}
