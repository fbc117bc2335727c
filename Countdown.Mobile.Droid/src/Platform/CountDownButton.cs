/*
 * A button whose background can be set from a drawable resource id through a property, so a
 * binding can switch the background by id.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Countdown.Mobile.Droid.Platform
{
    public class CountDownButton : Button
    {
        private int drawableFromId = 0;

        /// <summary>
        /// The handle constructor lets the Android runtime wrap an existing Java peer; the other
        /// constructors forward to the matching Button constructors.
        /// </summary>
        public CountDownButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        public CountDownButton(Context context) : base(context)
        {
        }

        public CountDownButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CountDownButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CountDownButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public int DrawableFromId {
            get { return drawableFromId; }
            set
            {
                drawableFromId = value;
                // Zero counts as no id: it is stored, but the current background is left as it is.
                if(value != 0)
                {
                    this.SetBackgroundResource(value);
                }
            }
        }

    }
}
