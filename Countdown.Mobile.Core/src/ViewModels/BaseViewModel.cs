/*
 * Shared base for the app's view models: it holds busy and refresh flags, settable service
 * references (clock, time zone, curated zones, messenger) and a per-property map of validation
 * messages. Each setter compares with the stored value first, so PropertyChanged fires only on a
 * real change. Derived view models fill the map through AddError after validation and empty it
 * with ClearErrors or RemoveError. Every change to the map raises PropertyChanged for
 * ErrorMessages, so views rebind the whole dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Countdown.Mobile.Core.Services;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using NodaTime;

namespace Countdown.Mobile.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel, ITitle
    {
        public abstract string Title { get; }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                if (isRefreshing == value)
                {
                    return;
                }
                isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        private bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                {
                    return;
                }
                isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }


        /// <summary>
        /// Keyed by property name, and each value holds every message for that property.
        /// ErrorMessages exposes this same instance, so views read the live map.
        /// </summary>
        private readonly IDictionary<string, string[]> errorDictionary = new Dictionary<string, string[]>();
        public IDictionary<string, string[]> ErrorMessages => errorDictionary;

        private IClock clock;
        public IClock Clock
        {
            get { return clock; }
            set
            {
                // Equals here is the static object.Equals, which compares these service references
                // by reference unless the service type overrides Equals, so assigning the same
                // instance raises nothing.
                if (Equals(clock, value))
                {
                    return;
                }
                clock = value;
                RaisePropertyChanged(nameof(Clock));
            }
        }

        private IApplicationTimeZone timeZoneService;
        public IApplicationTimeZone TimeZoneService
        {
            get { return timeZoneService; }
            set
            {
                if (Equals(timeZoneService, value))
                {
                    return;
                }
                timeZoneService = value;
                RaisePropertyChanged(nameof(TimeZoneService));
            }
        }

        private ICuratedZoneService curatedZoneService;
        public ICuratedZoneService CuratedZoneService
        {
            get { return curatedZoneService; }
            set
            {
                if (Equals(curatedZoneService, value))
                {
                    return;
                }
                curatedZoneService = value;
                RaisePropertyChanged(nameof(CuratedZoneService));
            }
        }

        private IMvxMessenger messenger;
        public IMvxMessenger Messenger
        {
            get { return messenger; }
            set
            {
                if (Equals(messenger, value))
                {
                    return;
                }
                messenger = value;
                RaisePropertyChanged(nameof(Messenger));
            }
        }

        internal void AddError(string propertyName, string errorMessage)
        {
            // Wraps a single message as an invalid result so it goes through the same grouping and
            // replacement as a full validation result.
            AddError(new ValidationResultDto(false, new[] { new ValidationErrorDto(propertyName, errorMessage) }));
        }

        internal void AddError(ValidationResultDto validationResult)
        {
            // A valid result leaves the map untouched and raises no change notification.
            if (validationResult.IsValid)
            {
                return;
            }

            // Groups messages by property: errors (EventDate,"a"), (EventDate,"b") and (Title,"c")
            // become EventDate → ["a","b"] and Title → ["c"].
            var result = validationResult.Errors.GroupBy(p => p.PropertyName, p => p.ErrorMessage, (key, g) => new { Key = key, Errors = g.ToArray() });

            foreach (var error in result)
            {
                // An entry already present is replaced, not merged, so earlier messages for that
                // property are dropped, while properties absent from this result keep theirs.
                if(errorDictionary.ContainsKey(error.Key))
                {
                    errorDictionary.Remove(error.Key);
                }
                errorDictionary.Add(error.Key, error.Errors);
            }
            RaisePropertyChanged(nameof(ErrorMessages));
        }

        internal void ClearErrors()
        {
            // Keys are copied to an array first because removing from the dictionary while
            // enumerating its live key collection would throw. One change notification is raised
            // per removed key, and none when the map is already empty.
            foreach (var key in errorDictionary.Keys.ToArray())
            {
                errorDictionary.Remove(key);
                RaisePropertyChanged(nameof(ErrorMessages));
            }
        }

        internal void RemoveError(string key)
        {
            if (errorDictionary.ContainsKey(key))
            {
                errorDictionary.Remove(key);
                RaisePropertyChanged(nameof(ErrorMessages));
            }
        }
    }
}
