// Plain stand-in for the user's hand on the device: taps, typing, menus, dialog buttons, picker
// values, touches and the back key, each reaching the app as on a phone. A view is named by its
// id, its text or hint, or (for a plain colour button) its colour, as the screen description shows.
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class AndroidUser
    {
        /// <summary>
        /// Taps the tab or the first shown view so named, on the shown dialog if there is one: a
        /// switch or check box toggles, anything else is clicked, or its nearest clickable parent
        /// (a list row) is.
        /// </summary>
        public static void Tap(string name)
        {
            var tabs = Descendants(AndroidHost.TopActivity?.ContentView).OfType<Android.Support.Design.Widget.TabLayout>().FirstOrDefault(t => t.IsShown && t.Tabs.Contains(name));
            if (tabs != null && AndroidHost.ShownDialog == null)
            {
                tabs.SelectTab(tabs.Tabs.ToList().IndexOf(name));
                return;
            }
            var view = Find(name);
            if (view is CompoundButton)
            {
                view.PerformClick();
                return;
            }
            while (view != null && !view.PerformClick())
            {
                view = view.Parent;
            }
            if (view == null)
            {
                throw new InvalidOperationException($"Nothing to tap at '{name}'");
            }
        }

        public static void Type(string name, string text) => ((EditText)Find(name)).Text = text;

        public static void Menu(string title)
        {
            var activity = AndroidHost.TopActivity;
            var menu = activity?.OptionsMenu ?? throw new InvalidOperationException("This screen has no options menu");
            activity.SelectMenuItem(menu.Items.First(i => i.Title == title).ItemId);
        }

        /// <summary>
        /// Presses the shown dialog's button with this text.
        /// </summary>
        public static void Press(string buttonText)
        {
            var dialog = (AlertDialog)AndroidHost.ShownDialog ?? throw new InvalidOperationException("No dialog is shown");
            dialog.Press(dialog.Buttons.First(b => b.Value.Text == buttonText).Key);
        }

        /// <summary>
        /// Sets the shown date picker (month from 1) and presses OK.
        /// </summary>
        public static void PickDate(int year, int month, int day)
        {
            var picker = (DatePickerDialog)AndroidHost.ShownDialog;
            picker.UpdateDate(year, month - 1, day);
            picker.Press(DialogButtonType.Positive);
        }

        public static void PickTime(int hour, int minute)
        {
            var picker = (TimePickerDialog)AndroidHost.ShownDialog;
            picker.UpdateTime(hour, minute);
            picker.Press(DialogButtonType.Positive);
        }

        public static void DoubleTap()
        {
            AndroidHost.TopActivity.Touch(MotionEventActions.Down);
            AndroidHost.TopActivity.Touch(MotionEventActions.Up);
            AndroidHost.TopActivity.Touch(MotionEventActions.Down);
        }

        public static View Find(string name)
        {
            var root = (AndroidHost.ShownDialog as AlertDialog)?.View ?? AndroidHost.TopActivity?.ContentView;
            return Descendants(root).FirstOrDefault(v => v.IsShown && Names(v, name))
                ?? throw new InvalidOperationException($"No shown view named '{name}'");
        }

        private static bool Names(View view, string name)
            => view.Id != 0 && view.IdName == name
               || view is TextView text && (text.Text == name || string.IsNullOrEmpty(text.Text) && text.Hint == name)
               || view.Background is Android.Graphics.Drawables.ColorDrawable colour && colour.Color.ToString() == name;

        private static System.Collections.Generic.IEnumerable<View> Descendants(View view)
        {
            if (view == null)
            {
                yield break;
            }
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var descendant in group.Children.SelectMany(Descendants))
                {
                    yield return descendant;
                }
            }
        }
    }
}
