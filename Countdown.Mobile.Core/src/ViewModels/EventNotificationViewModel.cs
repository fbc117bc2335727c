/*
 * Builds a fixed list of six notification offset rows, lets one be picked, and reports the picked
 * row to an action supplied by the caller. Init builds the rows, marks the row matching the
 * current offset as selected, and gives every row SelectedCallback as its Callback. When a row
 * calls back, SelectedCallback makes that offset the only selected row, logs the rows before and
 * after, and passes the selected row to NotificationSelectedAction. Init must run first, because
 * SelectedCallback walks ItemSource.
 */
using System;
using System.Linq;

using Countdown.Mobile.Core.Enumerations;
using Countdown.Mobile.Core.Localisation;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace Countdown.Mobile.Core.ViewModels
{
	public class EventNotificationViewModel : BaseViewModel
	{
		/// <summary>
		/// Receives the chosen row; while it is null, a selection only updates the rows' flags.
		/// </summary>
		private Action<EventNotificationType> _notificationSelectedAction;
		private MvxObservableCollection<EventNotificationType> _itemSource;

		public override string Title
		{
			get
			{
				return Strings.EventNotificationHint;
			}
		}
		public string ConfirmButtonTitle
		{
			get
			{
				return Strings.Confirm;
			}
		}
		public string CancelButtonTitle
		{
			get
			{
				return Strings.Close;
			}
		}

		public Action<EventNotificationType> NotificationSelectedAction
		{
			get
			{
				return _notificationSelectedAction;
			}
			set
			{
				// For delegates, object.Equals compares target and method, so assigning the same
				// method of the same object again raises no change.
				if (object.Equals(_notificationSelectedAction, value))
					return;

				_notificationSelectedAction = value;

				RaisePropertyChanged(() => NotificationSelectedAction);
			}
		}

		public MvxObservableCollection<EventNotificationType> ItemSource
		{
			get
			{
				return _itemSource;
			}
			set
			{
				if (object.Equals(_itemSource, value))
					return;

				_itemSource = value;

				// Stays null until Init assigns it, and Init replaces the whole collection each
				// time it runs.
				RaisePropertyChanged(() => ItemSource);
			}
		}

		/// <summary>
		/// Example: for currentType OneHour, only the fifth row gets IsSelected true; for a value
		/// matching none of the six, no row starts selected.
		/// </summary>
		public void Init(NotificationOffset currentType)
		{
			ItemSource = new MvxObservableCollection<EventNotificationType>(new []{
				new EventNotificationType()
				{
					Name = NotificationOffset.Disable.Name(),
					NotificationOffset = NotificationOffset.Disable,

					IsSelected = currentType == NotificationOffset.Disable,
					Callback = SelectedCallback
				},
				new EventNotificationType()
				{
					Name = NotificationOffset.AtTimeOfEvent.Name(),
					NotificationOffset = NotificationOffset.AtTimeOfEvent,

					IsSelected = currentType == NotificationOffset.AtTimeOfEvent,
					Callback = SelectedCallback
				},
				new EventNotificationType()
				{
					Name = NotificationOffset.TenMinutes.Name(),
					NotificationOffset = NotificationOffset.TenMinutes,

					IsSelected = currentType == NotificationOffset.TenMinutes,
					Callback = SelectedCallback
				},
				new EventNotificationType()
				{
					Name = NotificationOffset.ThirtyMinutes.Name(),
					NotificationOffset = NotificationOffset.ThirtyMinutes,

					IsSelected = currentType == NotificationOffset.ThirtyMinutes,
					Callback = SelectedCallback
				},
				new EventNotificationType()
				{
					Name = NotificationOffset.OneHour.Name(),
					NotificationOffset = NotificationOffset.OneHour,

					IsSelected = currentType == NotificationOffset.OneHour,
					Callback = SelectedCallback
				},
				new EventNotificationType()
				{
					Name = NotificationOffset.OneDay.Name(),
					NotificationOffset = NotificationOffset.OneDay,

					IsSelected = currentType == NotificationOffset.OneDay,
					Callback = SelectedCallback
				}
			});
		}

		/// <summary>
		/// Example: for TenMinutes, the third row becomes true and the other five false; for an
		/// offset matching no row, all six are cleared, no row is found below and no action runs.
		/// </summary>
		internal void SelectedCallback(NotificationOffset notificationOffset)
		{
			// The traces before and after the update only log each row's offset, the requested
			// offset and the flag; they change nothing.
			Mvx.Trace(MvxTraceLevel.Diagnostic, "BEFORE ===============================");

			foreach (var itemNotificationType in ItemSource)
			{
				Mvx.Trace(MvxTraceLevel.Diagnostic, string.Format("SelectedCallback {0} {1} {2}", itemNotificationType.NotificationOffset, notificationOffset, itemNotificationType.IsSelected));
			}

			foreach (var itemNotificationType in ItemSource)
			{
				if (itemNotificationType.NotificationOffset == notificationOffset)
				{
					itemNotificationType.IsSelected = true;
				}
				else
				{
					itemNotificationType.IsSelected = false;
				}
			}

			Mvx.Trace(MvxTraceLevel.Diagnostic, "AFTER ===============================");

			foreach (var itemNotificationType in ItemSource)
			{
				Mvx.Trace(MvxTraceLevel.Diagnostic, string.Format("SelectedCallback {0} {1} {2}", itemNotificationType.NotificationOffset, notificationOffset, itemNotificationType.IsSelected));
			}

			// Hands the chosen row on, so a direct selection closes the picker with it.
			var selected = ItemSource.FirstOrDefault(item => item.IsSelected);
			if (selected != null)
			{
				BeginSelectNotificationType(selected);
			}
		}

		internal void BeginSelectNotificationType(EventNotificationType notificationType)
		{
			// The null-conditional call makes this a no-op when no action is set.
			NotificationSelectedAction?.Invoke(notificationType);
		}
	}
}
