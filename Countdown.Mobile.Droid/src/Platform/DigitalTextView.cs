/*
 * A text view that loads its typeface from an app asset named by a custom font attribute in layout
 * XML, falling back to a default font file in the assets' fonts folder. Only the two constructors
 * that receive attributes together with a style argument or alone apply the font; the other
 * constructors keep the default typeface.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace Countdown.Mobile.Droid.Platform
{
    public class DigitalTextView : TextView
    {
        public DigitalTextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public DigitalTextView(Context context) : base(context)
        {

        }

        public DigitalTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Reads the font attribute from the CustomFonts styleable. The typed array is recycled
            // after use, as Android requires of obtained attributes.
            var customFont = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var fontFace = customFont.GetString(Resource.Styleable.CustomFonts_font);
            SetCustomFont(fontFace);
            customFont.Recycle();
        }

        public DigitalTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // Same font setup as the two-argument constructor.
            var customFont = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var fontFace = customFont.GetString(Resource.Styleable.CustomFonts_font);
            SetCustomFont(fontFace);
            customFont.Recycle();
        }

        public DigitalTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        /// <summary>
        /// A missing or unloadable asset is logged rather than thrown, so inflation still succeeds
        /// and the current typeface stays in place.
        /// </summary>
        private void SetCustomFont(string asset)
        {
            Typeface tf = null;
            try
            {
                if (this.Typeface != null && this.Typeface.Style == TypefaceStyle.Bold)
                {
                    tf = Typeface.CreateFromAsset(Context.Assets, string.IsNullOrEmpty(asset) ? "fonts/digital-7 (mono).ttf" : asset);
                }
                else
                {
                    tf = Typeface.CreateFromAsset(Context.Assets, string.IsNullOrEmpty(asset) ? "fonts/digital-7 (mono).ttf" : asset);
                }
            }
            catch (Exception ex)
            {
                MvxSingleton<IMvxTrace>.Instance.Trace(MvxTraceLevel.Error, "SetCustomFont", ex.Message);
            }
            // Only a face that loaded is applied, and it is applied with the Normal style.
            if (tf != null)
                SetTypeface(tf, TypefaceStyle.Normal);
        }

    }
}
