/*
 * One row of a list, marked either as a section header or as an entry.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
	public class GroupItem
	{
		public bool IsHeader { get; set; }
		public string Text { get; set; }
	}
}
