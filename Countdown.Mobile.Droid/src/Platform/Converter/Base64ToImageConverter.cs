/*
 * Turns a base64 string bound from a view model into an Android Bitmap by decoding the text to
 * bytes and then the bytes to an image. Any failure ends in a null result, not an exception
 * reaching the binding.
 */
using System;
using System.Globalization;
using Android.Graphics;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace Countdown.Mobile.Droid.Platform.Converter
{
    public class Base64ToImageConverter : MvxValueConverter<string, Bitmap>
    {
        /// <summary>
        /// Null gives no image; invalid base64 or undecodable bytes are traced and also give null.
        /// </summary>
        protected override Bitmap Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            Bitmap bitmap = null;
            var options = new BitmapFactory.Options
            {
                InPurgeable = true
            };
            try
            {
                var imageBytes = System.Convert.FromBase64String(value);
                // DecodeByteArray returns null rather than throwing when the bytes are not a
                // recognised image, so that case gives null without being traced.
                bitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
            }
            catch (Exception ex)
            {
                MvxSingleton<IMvxTrace>.Instance.Trace(MvxTraceLevel.Error, "Convert", ex.Message);
            }

            return bitmap;
        }
    }
}
