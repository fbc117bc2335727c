// Plain stand-in for Android.Graphics and Android.Graphics.Drawables: colours, bitmaps that only
// hold their bytes, typefaces from assets, and drawables that are never drawn.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        public Color(int argb)
        {
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // Only hex strings parse here, while Android's ParseColor also accepts colour names
            // such as red.
            return new Color(unchecked((int)(hex.Length == 6 ? 0xFF000000 | value : value)));
        }

        public bool Equals(Color other) => ToArgb() == other.ToArgb();
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => ToArgb();
        public override string ToString() => $"#{ToArgb():X8}";
    }

    public enum TypefaceStyle
    {
        Normal,
        Bold
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(TypefaceStyle style, string asset)
        {
            Style = style;
            Asset = asset;
        }

        public static Typeface Default { get; } = new Typeface(TypefaceStyle.Normal, null);

        public TypefaceStyle Style { get; }
        public string Asset { get; }

        /// <summary>
        /// Fails as a device does when the asset is missing.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager assets, string path)
        {
            // The asset is opened only to check that it exists, and no font data is read.
            using (assets.Open(path))
            {
                return new Typeface(TypefaceStyle.Normal, path);
            }
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat
        {
            Jpeg,
            Png
        }

        public Bitmap(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; }
        public bool IsRecycled { get; private set; }

        public void Recycle()
        {
            IsRecycled = true;
        }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InPurgeable { get; set; }
        }

        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// PNG or JPEG bytes give a bitmap; anything else gives null.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options options = null)
        {
            var bytes = data.Skip(offset).Take(length).ToArray();
            // Only the leading signature bytes are checked and the options are ignored. Android
            // decodes the whole image and also reads formats such as GIF, BMP and WebP.
            var isPng = bytes.Length > 8 && bytes.Take(8).SequenceEqual(PngSignature);
            var isJpeg = bytes.Length > 3 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF;
            return isPng || isJpeg ? new Bitmap(bytes) : null;
        }

        /// <summary>
        /// The drawable's file under Resources/drawable.
        /// </summary>
        public static Bitmap DecodeResource(Resources resources, int id)
        {
            var name = AndroidHost.ResourceName("Drawable", id);
            var file = Directory.GetFiles(System.IO.Path.Combine(AndroidHost.ResourceFolder, "drawable"), name + ".*").First();
            var bytes = File.ReadAllBytes(file);
            return DecodeByteArray(bytes, 0, bytes.Length);
        }
    }

    public class Canvas : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public int Alpha { get; private set; } = 255;
        public int IntrinsicHeight { get; set; }

        public void SetAlpha(int alpha) => Alpha = alpha;

        /// <summary>
        /// The bounds are not kept, unlike Android, where the drawable stores them.
        /// </summary>
        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources resources, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }

    /// <summary>
    /// A drawable resource, known by its id.
    /// </summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
