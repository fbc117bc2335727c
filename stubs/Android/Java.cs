// Plain stand-in for the Java and Xamarin runtime types that the app uses (Java.Lang.Object,
// Java.Util.Calendar and TimeZone, Android.Runtime).
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace Java.Util
{
    public class TimeZone : Java.Lang.Object
    {
        private TimeZone(string id)
        {
            ID = id;
        }

        public string ID { get; }

        /// <summary>
        /// The display name is just the id, whereas Java gives a readable name of the zone.
        /// </summary>
        public string DisplayName => ID;

        /// <summary>
        /// The device's zone: the TZ setting, else the machine's local zone.
        /// </summary>
        public static TimeZone Default => new TimeZone(Environment.GetEnvironmentVariable("TZ")?.TrimStart(':') is string tz && tz.Length > 0 ? tz : TimeZoneInfo.Local.Id);

        public static TimeZone GetTimeZone(string id) => new TimeZone(id);
    }

    public class Calendar : Java.Lang.Object
    {
        private DateTime value;

        private Calendar(TimeZone timeZone)
        {
            TimeZone = timeZone;
            value = DateTime.UtcNow;
        }

        public static Calendar Instance => new Calendar(TimeZone.Default);

        public static Calendar GetInstance(TimeZone timeZone) => new Calendar(timeZone);

        public TimeZone TimeZone { get; }

        /// <summary>
        /// Month is zero-based, as in Java. Only the UTC zone is supported for setting fields.
        /// </summary>
        public void Set(int year, int month, int day, int hour, int minute, int second)
        {
            value = new DateTime(year, month + 1, day, hour, minute, second, DateTimeKind.Utc);
        }

        public long TimeInMillis => new DateTimeOffset(value).ToUnixTimeMilliseconds();
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public static class Extensions
    {
        public static T JavaCast<T>(this object instance) where T : class => (T)instance;
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at N in this stub, while on a device it is that device's level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.N;
        }
    }

    /// <summary>
    /// Posts to the main loop; each handler's callbacks can be removed together.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public bool Post(Action action)
        {
            AndroidHost.Post(action, 0, this);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            AndroidHost.Post(action, delayMillis, this);
            return true;
        }

        /// <summary>
        /// The token is ignored and every callback of this handler is removed; Android, given a
        /// non-null token, removes only those posted with it.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            AndroidHost.RemoveCallbacks(this);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment)
            => new Uri($"{scheme}:{ssp}{(fragment == null ? string.Empty : "#" + fragment)}");

        /// <summary>
        /// The path part of a file uri.
        /// </summary>
        public string Path => text.StartsWith("file://") ? text.Substring("file://".Length) : text;

        public override string ToString() => text;
    }
}
