// Stand-in for MvvmCross.Platform.Converters, MvvmCross.Platform.WeakSubscription and
// DisposeIfDisposable.
using System;
using System.Globalization;
using System.Reflection;

namespace MvvmCross.Platform.Converters
{
    /// <summary>
    /// This interface has no ConvertBack, unlike MvvmCross's IMvxValueConverter, which declares
    /// both directions, so converters built on these stubs only convert one way.
    /// </summary>
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        /// <summary>
        /// A value that is not a TFrom, null among them, is converted as TFrom's default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value is TFrom from ? from : default(TFrom), targetType, parameter, culture);

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace MvvmCross.Platform.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensions
    {
        /// <summary>
        /// Subscribes to the named EventHandler event; the source holds the handler's target only
        /// weakly.
        /// </summary>
        public static IDisposable WeakSubscribe(this object source, string eventName, EventHandler handler)
        {
            var eventInfo = source.GetType().GetEvent(eventName);
            var target = new WeakReference(handler.Target);
            var method = handler.GetMethodInfo();
            EventHandler relay = (sender, args) =>
            {
                var alive = target.Target;
                if (alive != null || method.IsStatic)
                {
                    method.Invoke(alive, new[] { sender, args });
                }
            };
            eventInfo.AddEventHandler(source, relay);
            return new Subscription(() => eventInfo.RemoveEventHandler(source, relay));
        }

        private class Subscription : IDisposable
        {
            private readonly Action dispose;
            public Subscription(Action dispose) { this.dispose = dispose; }
            public void Dispose() => dispose();
        }
    }
}

namespace MvvmCross.Platform
{
    public static class MvxDisposableExtensions
    {
        public static void DisposeIfDisposable(this object thing) => (thing as IDisposable)?.Dispose();
    }
}
