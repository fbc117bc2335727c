/*
 * Draws the theme's list divider under each visible child of a recycler view, spanning the
 * parent's width inside its padding. An option leaves out the line after the last child.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;

namespace Countdown.Mobile.Droid.Platform
{
    public class DividerDecorator : RecyclerView.ItemDecoration
    {
        private readonly bool showFinalDivider;

        private readonly Drawable divider;
        private readonly int[] attributes = new int[]
        {
            Android.Resource.Attribute.ListDivider
        };

        public DividerDecorator(Context context, bool showFinalDivider)
        {
            this.showFinalDivider = showFinalDivider;

            // Resolves the theme's listDivider attribute once; the same drawable is reused for
            // every draw.
            var styledAttributes = context.ObtainStyledAttributes(attributes);
            divider = styledAttributes.GetDrawable(0);
            styledAttributes.Recycle();
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);

            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            // Without the final divider, the last visible child is skipped. With no children this
            // gives -1, and the loop does not run.
            int childCount = (showFinalDivider)
                ? parent.ChildCount
                : parent.ChildCount - 1;

            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);
                RecyclerView.LayoutParams @params = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();
                // The divider starts just below the child's bottom margin and is as tall as the
                // drawable's own height. Example: child bottom 200, margin 8 and height 2 give a
                // divider from 208 to 210.
                int top = child.Bottom + @params.BottomMargin;
                int bottom = top + divider.IntrinsicHeight;

                divider.SetBounds(left, top, right, bottom);
                divider.Draw(c);
            }
        }
    }
}
