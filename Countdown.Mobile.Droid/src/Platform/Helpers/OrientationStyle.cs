namespace Countdown.Mobile.Droid.Platform.Helpers
{
    /// <summary>
    /// Sides of a view for ConstraintSet, with Android's values.
    /// </summary>
    public enum OrientationStyle
    {
        Top = 3,
        Bottom = 4
    }
}
