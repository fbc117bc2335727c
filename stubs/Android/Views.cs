// Plain stand-in for Android.Views and Android.Widget: a tree of views that keeps ids, texts,
// visibility, sizes and listeners, built from the app's layout files, plus menus, touches and
// toasts. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Center = 17
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The attributes are ignored here, unlike Android, which reads the id, size and the like
        /// from them; LayoutInflater sets those after construction.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        /// <summary>
        /// Leaves Context null.
        /// </summary>
        public View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public event EventHandler Click;

        public Context Context { get; }
        /// <summary>
        /// An unset id is 0 here, whereas on Android it is View.NoId, -1, so FindViewById(0) finds
        /// views that have no id.
        /// </summary>
        public int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Equal to Height, as if the view's top were 0, whereas on Android Bottom is the lower
        /// edge's position in the parent.
        /// </summary>
        public int Bottom => Height;
        public int PaddingLeft { get; private set; }
        public int PaddingRight { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }

        /// <summary>
        /// Shown when this view and every parent is visible.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        /// <summary>
        /// Top and bottom padding are dropped.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingRight = right;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// The background's colour, as MvvmCross binds it.
        /// </summary>
        public Color BackgroundColor
        {
            get => (Background as ColorDrawable)?.Color ?? default(Color);
            set => SetBackgroundColor(value);
        }

        public void SetBackgroundResource(int resid) => Background = new ResourceDrawable(resid);

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public T FindViewById<T>(int id) where T : View => Find(id) as T;

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// A line for each shown view that has something to read, indented by depth.
        /// </summary>
        public virtual void Describe(List<string> lines, int depth)
        {
            if (!IsShown)
            {
                return;
            }
            var text = DescribeSelf();
            if (!string.IsNullOrEmpty(text))
            {
                lines.Add(new string(' ', depth * 2) + text);
            }
        }

        protected virtual string DescribeSelf() => null;

        /// <summary>
        /// The texts of the shown text views in this view's tree, in layout order.
        /// </summary>
        public IEnumerable<string> ShownTexts()
        {
            if (!IsShown)
            {
                return Enumerable.Empty<string>();
            }
            var own = this is Android.Widget.TextView text && !string.IsNullOrEmpty(text.Text) ? new[] { text.Text }
                : this is Android.Widget.Button && Background is ColorDrawable colour ? new[] { $"[{colour.Color}]" }
                : Enumerable.Empty<string>();
            return own.Concat(this is ViewGroup group ? group.Children.SelectMany(c => c.ShownTexts()) : Enumerable.Empty<string>());
        }

        public string IdName => Id == 0 ? GetType().Name : SafeName(Id);

        private static string SafeName(int id)
        {
            try { return AndroidHost.ResourceName("Id", id); } catch (Exception) { return id.ToString(); }
        }
    }

    public class ViewGroup : View
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int BottomMargin { get; set; }

            /// <summary>
            /// Only the bottom margin is kept.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom) => BottomMargin = bottom;
        }

        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public IReadOnlyList<View> Children => children;

        /// <summary>
        /// A child that already has a parent is moved without leaving the old parent's list,
        /// whereas Android throws in that case.
        /// </summary>
        public virtual void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.ForEach(c => c.Parent = null);
            children.Clear();
        }

        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        public override void Describe(List<string> lines, int depth)
        {
            if (!IsShown)
            {
                return;
            }
            var count = lines.Count;
            base.Describe(lines, depth);
            foreach (var child in children)
            {
                child.Describe(lines, lines.Count > count ? depth + 1 : depth);
            }
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; private set; }
        public long EventTime { get; private set; }

        /// <summary>
        /// Only the action and event time are kept; positions, down time and meta state are
        /// dropped.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { Action = action, EventTime = eventTime };
    }

    /// <summary>
    /// Two downs within 300 ms of each other are a double tap.
    /// </summary>
    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
        }

        private readonly IOnGestureListener listener;
        private long? lastDown;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Only Down events are read, and two of them within 300 ms count as a double tap without
        /// the checks on the Up between them and the distance that Android makes; for example,
        /// downs at 1000 and 1250 give a double tap.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action != MotionEventActions.Down)
            {
                return false;
            }
            var handled = listener.OnDown(e);
            // With no earlier down, lastDown is null and the lifted comparison is false; only a
            // SimpleOnGestureListener gets OnDoubleTap.
            if (e.EventTime - lastDown <= 300 && listener is SimpleOnGestureListener simple)
            {
                lastDown = null;
                return simple.OnDoubleTap(e) || handled;
            }
            lastDown = e.EventTime;
            return handled;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int itemId, string title);
        IReadOnlyList<IMenuItem> Items { get; }
    }

    public class Menu : IMenu
    {
        private class Item : IMenuItem
        {
            public int ItemId { get; set; }
            public string Title { get; set; }
        }

        private readonly List<IMenuItem> items = new List<IMenuItem>();

        public IReadOnlyList<IMenuItem> Items => items;

        public IMenuItem Add(int itemId, string title)
        {
            var item = new Item { ItemId = itemId, Title = title };
            items.Add(item);
            return item;
        }
    }

    /// <summary>
    /// Reads Resources/menu/NAME.xml, NAME being the Resource.Menu constant's name.
    /// </summary>
    public class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            var file = System.IO.Path.Combine(AndroidHost.ResourceFolder, "menu", AndroidHost.ResourceName("Menu", menuRes) + ".xml");
            foreach (var item in XDocument.Load(file).Root.Elements("item"))
            {
                menu.Add(LayoutInflater.IdOf(Attribute(item, "id")), Attribute(item, "title"));
            }
        }

        private static string Attribute(XElement element, string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
    }

    /// <summary>
    /// Builds views from Resources/layout/NAME.axml, NAME being the Resource.Layout constant's
    /// name: each element becomes the view class it names, with its id, size, text, hint,
    /// visibility and checked state.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private class XmlAttributeSet : IAttributeSet
        {
            private readonly XElement element;
            public XmlAttributeSet(XElement element) { this.element = element; }
            public string GetAttributeValue(string namespaceUri, string name)
                => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }

        private static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        private readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Returns the inflated view even when it is added to root, whereas Android's Inflate with
        /// a root returns the root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, null);

        /// <summary>
        /// Created tells each new view with its element's attributes, parents before children.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, Action<View, IAttributeSet> created)
        {
            var file = System.IO.Path.Combine(AndroidHost.ResourceFolder, "layout", AndroidHost.ResourceName("Layout", resource) + ".axml");
            var view = Create(XDocument.Load(file).Root, root?.Width ?? AndroidHost.ScreenWidth, root?.Height ?? AndroidHost.ScreenHeight, created);
            root?.AddView(view);
            return view;
        }

        private View Create(XElement element, int parentWidth, int parentHeight, Action<View, IAttributeSet> created)
        {
            var attrs = new XmlAttributeSet(element);
            var type = ViewType(element.Name.LocalName);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
                ? Activator.CreateInstance(type, context, attrs)
                : Activator.CreateInstance(type, context));

            view.Width = Size(attrs.GetAttributeValue(null, "layout_width"), parentWidth);
            view.Height = Size(attrs.GetAttributeValue(null, "layout_height"), parentHeight);
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(view.Width, view.Height);
            var id = attrs.GetAttributeValue(null, "id");
            if (id != null)
            {
                view.Id = IdOf(id);
            }
            view.Visibility = Enum.TryParse<ViewStates>(attrs.GetAttributeValue(null, "visibility"), true, out var visibility) ? visibility : ViewStates.Visible;
            if (view is Android.Widget.TextView textView)
            {
                textView.Text = attrs.GetAttributeValue(null, "text") ?? textView.Text;
                textView.Hint = attrs.GetAttributeValue(null, "hint");
            }
            if (view is Android.Widget.CompoundButton button && bool.TryParse(attrs.GetAttributeValue(null, "checked"), out var isChecked))
            {
                button.Checked = isChecked;
            }
            created?.Invoke(view, attrs);

            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Create(child, view.Width, view.Height, created));
            }
            return view;
        }

        /// <summary>
        /// "@+id/name" or "@id/name" to the Resource.Id constant.
        /// </summary>
        internal static int IdOf(string reference) => AndroidHost.ResourceId("Id", reference.Substring(reference.IndexOf('/') + 1));

        /// <summary>
        /// match_parent fills the parent, a dp, sp or px size counts at three pixels a unit, and
        /// wrap_content measures nothing, as nothing is drawn.
        /// </summary>
        private static int Size(string value, int parent)
        {
            if (value == null || value == "wrap_content")
            {
                return 0;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return parent;
            }
            return (int)(float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.CultureInfo.InvariantCulture) * 3);
        }

        private static Type ViewType(string name)
        {
            lock (ViewTypes)
            {
                if (!ViewTypes.TryGetValue(name, out var type))
                {
                    var candidates = name.Contains('.') ? new[] { name } : new[] { "Android.Widget." + name, "Android.Views." + name };
                    type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                        .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && (candidates.Contains(t.FullName, StringComparer.OrdinalIgnoreCase)
                            || t.GetCustomAttributes(typeof(Android.Runtime.RegisterAttribute), false).Cast<Android.Runtime.RegisterAttribute>().Any(r => r.Name == name)))
                        ?? throw new InvalidOperationException($"No view class for <{name}>");
                    ViewTypes[name] = type;
                }
                return type;
            }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        private string text = string.Empty;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler TextChanged;

        public string Text
        {
            get => text;
            set
            {
                if (text == (value ?? string.Empty))
                {
                    return;
                }
                text = value ?? string.Empty;
                // Setting the same text raises no TextChanged here, whereas Android notifies its
                // watchers on every set.
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Hint { get; set; }
        public Color TextColor { get; set; }
        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; private set; } = Typeface.Default;
        public float TextSize { get; private set; }

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// The unit is ignored, so the size is kept as given.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        /// <summary>
        /// The style is ignored.
        /// </summary>
        public void SetTypeface(Typeface typeface, TypefaceStyle style) => Typeface = typeface;

        protected override string DescribeSelf()
            => string.IsNullOrEmpty(Text) ? (string.IsNullOrEmpty(Hint) ? null : $"{IdName}: ({Hint})") : $"{IdName}: {Text}";
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public Button(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override string DescribeSelf()
            => !string.IsNullOrEmpty(Text) ? $"{IdName}: [{Text}]" : Background is ColorDrawable colour ? $"[{colour.Color}]" : null;
    }

    public class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        private bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        /// <summary>
        /// A click toggles the state.
        /// </summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        protected override string DescribeSelf() => $"{IdName}: [{(Checked ? "x" : " ")}] {Text}";
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Drawable Drawable { get; private set; }

        public Bitmap Bitmap
        {
            get => (Drawable as BitmapDrawable)?.Bitmap;
            set => Drawable = value == null ? null : new BitmapDrawable(Context.Resources, value);
        }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageBitmap(Bitmap bitmap) => Bitmap = bitmap;

        protected override string DescribeSelf() => Drawable == null ? null : $"{IdName}: <image>";
    }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast : Java.Lang.Object
    {
        private string text;

        /// <summary>
        /// The context and duration are ignored.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        /// <summary>
        /// Nothing is displayed; the text is added to AndroidHost.Toasts.
        /// </summary>
        public void Show() => AndroidHost.Toasts.Add(text);
    }
}
