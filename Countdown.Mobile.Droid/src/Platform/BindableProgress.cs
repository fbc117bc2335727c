/*
 * Wraps a progress dialog behind a bool property so a binding can show or hide it. A dialog exists
 * only while Visible is true, and whether it exists is the visible state.
 */
using Android.App;
using Android.Content;
using Countdown.Mobile.Core.Localisation;

namespace Countdown.Mobile.Droid.Platform
{
    public class BindableProgress
    {
        private readonly Context context;
        private ProgressDialog dialog;

        public BindableProgress(Context context)
        {
            this.context = context;
        }

        public bool Visible
        {
            get { return dialog != null; }
            set
            {
                // Skipping unchanged values stops a repeated true from stacking a second dialog,
                // and stops a repeated false from touching the null field.
                if (value == Visible)
                    return;

                if (value)
                {
                    dialog = new ProgressDialog(context);
                    dialog.SetMessage(Strings.LoadingMessage);
                    dialog.Show();
                }
                else
                {
                    dialog.Hide();
                    dialog.Dismiss();
                    dialog = null;
                }
            }
        }
    }
}
