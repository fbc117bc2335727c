// Plain stand-in for Android.Content, Android.Content.Res, Android.Content.PM and Android.Util:
// contexts, intents, receivers, resources read from the app's Resources folder, and assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";

        public virtual Context ApplicationContext => AndroidHost.Application;
        public Resources Resources { get; } = new Resources();
        public Resources.Theme Theme { get; } = new Resources.Theme();
        public AssetManager Assets { get; } = new AssetManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs, null);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(attrs, set);

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case AlarmService:
                    return new AlarmManager();
                case NotificationService:
                    return new NotificationManager();
                default:
                    return null;
            }
        }

        /// <summary>
        /// An intent naming an activity class starts it on top of the stack; any other intent is
        /// recorded as started.
        /// </summary>
        public void StartActivity(Intent intent) => Activity.Launch(intent);
    }

    public class ContextWrapper : Context
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// This stub opens the URI's path as a local file, while Android's content resolver
        /// resolves content URIs through their providers.
        /// </summary>
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent PutExtra(string name, string value) => PutObject(name, value);

        public Intent PutObject(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => GetParcelableExtra(name) as string;

        public object GetParcelableExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;

        public static Intent CreateChooser(Intent target, string title)
            => new Intent(ActionChooser).PutObject(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public override string ToString()
            => $"{Action ?? Component?.Name} {Data} {string.Join(" ", extras.Select(e => $"{e.Key}={e.Value}"))}".Trim();
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Reads the named colour from Resources/values/colors.xml.
        /// </summary>
        public Color GetColor(int id, Theme theme = null)
        {
            var name = AndroidHost.ResourceName("Color", id);
            var value = XDocument.Load(System.IO.Path.Combine(AndroidHost.ResourceFolder, "values", "colors.xml")).Root
                .Elements("color").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value
                ?? throw new NotFoundException($"No colour named {name}");
            return Color.ParseColor(value.Trim());
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(AndroidHost.AssetFolder, fileName));
    }

    /// <summary>
    /// Styled attributes: each index names an attribute of the app's Resource.Attribute, read
    /// from the layout element's attributes.
    /// </summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly int[] attrs;
        private readonly IAttributeSet set;

        public TypedArray(int[] attrs, IAttributeSet set)
        {
            this.attrs = attrs;
            this.set = set;
        }

        /// <summary>
        /// This stub returns the layout attribute's raw text, or null when there is no attribute
        /// set. Android's TypedArray also resolves resource references and falls back to theme and
        /// style values.
        /// </summary>
        public string GetString(int index) => set?.GetAttributeValue(null, AndroidHost.ResourceName("Attribute", attrs[index]));

        /// <summary>
        /// The index is ignored, so every call gives a light-gray drawable one pixel high, unlike
        /// Android, which returns the attribute's own drawable or null.
        /// </summary>
        public Drawable GetDrawable(int index) => new ColorDrawable(Color.LightGray) { IntrinsicHeight = 1 };

        /// <summary>
        /// This stub does nothing here, while on Android the array goes back to a pool and must not
        /// be used afterwards.
        /// </summary>
        public void Recycle()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        /// <summary>
        /// A null namespace matches the name in any namespace.
        /// </summary>
        string GetAttributeValue(string namespaceUri, string name);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}
