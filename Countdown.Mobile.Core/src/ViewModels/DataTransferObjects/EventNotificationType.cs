/*
 * Represents one selectable notification choice in a bindable list. It has a display name, a
 * NotificationOffset value and a selection flag, each raising a change notification only when its
 * value really changes. Running SelectNotificationTypeCommand hands this item's offset to the
 * owner's Callback. This lets the owning view model learn which offset was picked without the item
 * knowing about its owner.
 */
using System;
using Countdown.Mobile.Core.Enumerations;
using MvvmCross.Core.ViewModels;

namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    public class EventNotificationType : MvxViewModel
    {
        private IMvxCommand selectNotificationTypeCommand;

        public IMvxCommand SelectNotificationTypeCommand
        {
            get
            {
                return selectNotificationTypeCommand ?? (selectNotificationTypeCommand = new MvxCommand(BeginSelectNotificationType));
            }
        }

        /// <summary>
        /// Set by the owning view model to receive the offset when this item is chosen.
        /// </summary>
        private Action<NotificationOffset> callback;
        public Action<NotificationOffset> Callback
        {
            get
            {
                return callback;
            }
            set
            {
                // Skips notifications when the same delegate is assigned again.
                if (Equals(callback, value))
                {
                    return;
                }

                callback = value;
               
                // Also re-announces the command, so bound views re-read it once the callback it
                // relies on is set.
                RaisePropertyChanged(() => SelectNotificationTypeCommand);
                RaisePropertyChanged(() => Callback);
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Uses an ordinal comparison, so names differing only in case still count as a
                // change.
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        private NotificationOffset notificationOffset;
        public NotificationOffset NotificationOffset
        {
            get
            {
                return notificationOffset;
            }
            set
            {
                if (notificationOffset == value)
                {
                    return;
                }

                notificationOffset = value;

                // The command passes this value when it runs, so its binding is refreshed along
                // with the value.
                RaisePropertyChanged(() => SelectNotificationTypeCommand);
                RaisePropertyChanged(() => NotificationOffset);
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Nothing in this class sets the flag; the owner changes it, and the view sees
                // each change.
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Passes the current offset to the callback, and does nothing if no callback is set.
        /// </summary>
        internal void BeginSelectNotificationType()
        {
            Callback?.Invoke(NotificationOffset);
        }
    }
}
