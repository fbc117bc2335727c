// Plain stand-in for the image-cropper library (Com.Theartofdev.Edmodo.Cropper): starting it asks
// the user for an image; the image file that the user (or a test) gives comes back to the activity
// as the crop result.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Com.Theartofdev.Edmodo.Cropper
{
    public class CropImageView : Java.Lang.Object
    {
        public enum Guidelines
        {
            Off,
            OnTouch,
            On
        }
    }

    public static class CropImage
    {
        public const int CropImageActivityRequestCode = 203;
        public const int CropImageActivityResultErrorCode = 204;
        private const string ResultExtra = "CROP_IMAGE_EXTRA_RESULT";

        public class ActivityResult : Java.Lang.Object
        {
            public ActivityResult(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Android.Net.Uri Uri { get; }
        }

        public class ActivityBuilder : Java.Lang.Object
        {
            public int AspectRatioX { get; private set; }
            public int AspectRatioY { get; private set; }
            public string ActivityTitle { get; private set; }

            public ActivityBuilder SetGuidelines(CropImageView.Guidelines guidelines) => this;
            public ActivityBuilder SetFixAspectRatio(bool fixAspectRatio) => this;
            public ActivityBuilder SetOutputCompressFormat(Bitmap.CompressFormat format) => this;
            public ActivityBuilder SetOutputCompressQuality(int quality) => this;

            public ActivityBuilder SetAspectRatio(int aspectRatioX, int aspectRatioY)
            {
                AspectRatioX = aspectRatioX;
                AspectRatioY = aspectRatioY;
                return this;
            }

            public ActivityBuilder SetActivityTitle(string title)
            {
                ActivityTitle = title;
                return this;
            }

            public void Start(Activity activity)
            {
                Requester = activity;
                Request = this;
            }
        }

        /// <summary>
        /// The activity waiting for a cropped image, and what it asked for.
        /// </summary>
        public static Activity Requester { get; private set; }
        public static ActivityBuilder Request { get; private set; }

        public static ActivityBuilder Activity() => new ActivityBuilder();

        public static ActivityResult GetActivityResult(Intent data) => data.GetParcelableExtra(ResultExtra) as ActivityResult;

        /// <summary>
        /// The user picks and crops the given image file.
        /// </summary>
        public static void Complete(string imagePath)
            => Answer(Result.Ok, new Intent(ResultExtra).PutObject(ResultExtra, new ActivityResult(Android.Net.Uri.Parse("file://" + imagePath))));

        /// <summary>
        /// The user leaves the cropper without an image.
        /// </summary>
        public static void Cancel() => Answer(Result.Canceled, null);

        private static void Answer(Result result, Intent data)
        {
            var requester = Requester;
            Requester = null;
            Request = null;
            requester.DeliverResult(CropImageActivityRequestCode, result, data);
        }
    }
}
