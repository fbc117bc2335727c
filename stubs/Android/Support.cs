// Plain stand-in for the Android support libraries the app uses: fragments, the view pager and
// tabs, AppCompat's action bar and notification builder, RecyclerView, SwitchCompat, GridLayout and
// ConstraintLayout with ConstraintSet.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// The framework's own resource ids.
    /// </summary>
    public static class Resource
    {
        public static class Attribute
        {
            public const int ListDivider = 16843284;
        }

        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        public Activity Activity { get; }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager fragmentManager;

        public FragmentManager SupportFragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; private set; }
        public Context Context => Activity;
        public Android.Views.View View { get; private set; }

        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        /// <summary>
        /// The fragment is attached to the activity and its view made.
        /// </summary>
        public Android.Views.View Create(Activity activity, ViewGroup container)
        {
            Activity = activity;
            return View = OnCreateView(new LayoutInflater(activity), container, null);
        }

        internal void Attach(Activity activity) => Activity = activity;
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Gives null in this stub, so no dialog appears unless a subclass overrides it, whereas
        /// the support library's DialogFragment makes a plain Dialog by default.
        /// </summary>
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => null;

        /// <summary>
        /// The tag is ignored and the dialog is made and shown at once, whereas the support library
        /// commits a fragment transaction that runs later and keeps the tag for lookup.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            Attach(manager.Activity);
            Dialog = OnCreateDialog(null);
            Dialog?.Show();
        }

        public void Dismiss() => Dialog?.Dismiss();
    }
}

namespace Android.Support.V4.View
{
    using Android.Views;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual string GetPageTitle(int position) => null;

        public abstract View InstantiateItem(ViewGroup container, int position);
    }

    /// <summary>
    /// Makes every page when the adapter is set; only the current page is shown.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int currentItem;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            // Every page is made here and a null adapter throws, whereas the support library's
            // ViewPager makes only the current page and its neighbours and accepts null.
            set
            {
                adapter = value;
                RemoveAllViews();
                for (var i = 0; i < adapter.Count; i++)
                {
                    AddView(adapter.InstantiateItem(this, i));
                }
                CurrentItem = 0;
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            // No range check here: a position outside the pages leaves every page hidden, while
            // the library clamps it to the first or last page.
            set
            {
                currentItem = value;
                for (var i = 0; i < ChildCount; i++)
                {
                    GetChildAt(i).Visibility = i == value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
    }
}

namespace Android.Support.Design.Widget
{
    using Android.Support.V4.View;

    /// <summary>
    /// One tab per page of the pager; selecting a tab shows its page.
    /// </summary>
    public class TabLayout : ViewGroup
    {
        private ViewPager viewPager;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IReadOnlyList<string> Tabs => viewPager == null
            ? new string[0]
            : Enumerable.Range(0, viewPager.Adapter.Count).Select(i => viewPager.Adapter.GetPageTitle(i)).ToArray();

        public int SelectedTabPosition => viewPager?.CurrentItem ?? -1;

        /// <summary>
        /// Only keeps the pager, whereas the library's TabLayout also builds its tabs and listens
        /// for page changes.
        /// </summary>
        public void SetupWithViewPager(ViewPager viewPager) => this.viewPager = viewPager;

        public void SelectTab(int position) => viewPager.CurrentItem = position;

        public override void Describe(List<string> lines, int depth)
        {
            if (IsShown)
            {
                lines.Add(new string(' ', depth * 2) + string.Join(" | ", Tabs.Select((t, i) => i == SelectedTabPosition ? $"*{t}*" : t)));
            }
        }
    }

    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override string DescribeSelf() => $"{IdName}: [+]";
    }
}

namespace Android.Support.V7.App
{
    using Android.Support.V7.Widget;

    public class ActionBar : Java.Lang.Object
    {
        private readonly Activity activity;

        public ActionBar(Activity activity)
        {
            this.activity = activity;
        }

        public string Title
        {
            get => activity.Title;
            set => activity.Title = value;
        }

    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>
        /// The toolbar is ignored and the title goes to the activity, whereas AppCompat uses the
        /// toolbar as the action bar.
        /// </summary>
        public void SetSupportActionBar(Toolbar toolbar) => SupportActionBar = new ActionBar(this);
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetPriority(int priority) { notification.Priority = priority; return this; }
            public Builder SetDefaults(int defaults) { notification.Defaults = defaults; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetLargeIcon(Bitmap icon) { notification.LargeIcon = icon; return this; }
            /// <summary>
            /// Gives the same Notification object on each call, whereas NotificationCompat builds a
            /// new one each time.
            /// </summary>
            public Notification Build() => notification;
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override string DescribeSelf() => (Context as Activity)?.Title;
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context) { }
        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RecyclerView : ViewGroup
    {
        public class State : Java.Lang.Object
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool HasFixedSize { get; set; }
        public List<ItemDecoration> ItemDecorations { get; } = new List<ItemDecoration>();

        public void AddItemDecoration(ItemDecoration decor) => ItemDecorations.Add(decor);
    }
}

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>
    /// Named by a using in the app; nothing of it is called.
    /// </summary>
    public class ItemTouchHelper : Java.Lang.Object
    {
    }
}

namespace Android.Support.Constraints
{
    [Android.Runtime.Register("android.support.constraint.ConstraintLayout")]
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// (view id, side) to (other view id, other side, margin).
        /// </summary>
        public Dictionary<(int ViewId, int Side), (int OtherId, int OtherSide, int Margin)> Constraints { get; }
            = new Dictionary<(int, int), (int, int, int)>();
    }

    public class ConstraintSet : Java.Lang.Object
    {
        public const int ParentId = 0;

        private Dictionary<(int, int), (int, int, int)> constraints = new Dictionary<(int, int), (int, int, int)>();

        public void Clone(ConstraintLayout constraintLayout) => constraints = new Dictionary<(int, int), (int, int, int)>(constraintLayout.Constraints);

        public void Connect(int startId, int startSide, int endId, int endSide, int margin) => constraints[(startId, startSide)] = (endId, endSide, margin);

        public void Clear(int viewId, int anchor) => constraints.Remove((viewId, anchor));

        public void ApplyTo(ConstraintLayout constraintLayout)
        {
            constraintLayout.Constraints.Clear();
            foreach (var constraint in constraints)
            {
                constraintLayout.Constraints[constraint.Key] = constraint.Value;
            }
        }
    }
}
