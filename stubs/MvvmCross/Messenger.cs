// Stand-in for the MvvmCross messenger plugin (MvvmCross.Plugins.Messenger). A subscription lives
// while its token does and until it is disposed: the hub holds tokens weakly, and each token holds
// its delivery action.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        internal MvxSubscriptionToken(Type messageType, Action<object> deliver)
        {
            MessageType = messageType;
            Deliver = deliver;
        }

        internal Type MessageType { get; }
        internal Action<object> Deliver { get; }
        internal bool IsDisposed { get; private set; }

        /// <summary>
        /// Ends the subscription at once.
        /// </summary>
        public void Dispose() => IsDisposed = true;
    }

    /// <summary>
    /// MvvmCross's messenger also offers SubscribeOnMainThread, SubscribeOnThreadPoolThread,
    /// strongly held subscriptions and tags; this stub has only Subscribe, delivered on the
    /// publishing thread with a weakly held token.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<WeakReference<MvxSubscriptionToken>> subscriptions = new List<WeakReference<MvxSubscriptionToken>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var token = new MvxSubscriptionToken(typeof(TMessage), message => deliveryAction((TMessage)message));
            lock (subscriptions)
            {
                subscriptions.Add(new WeakReference<MvxSubscriptionToken>(token));
            }
            return token;
        }

        /// <summary>
        /// Delivers on the publishing thread to every live subscriber of the message's type.
        /// </summary>
        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<MvxSubscriptionToken> live;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.TryGetTarget(out var token) || token.IsDisposed);
                live = subscriptions.Select(s => s.TryGetTarget(out var token) ? token : null)
                    .Where(t => t != null && t.MessageType.IsInstanceOfType(message)).ToList();
            }
            foreach (var token in live)
            {
                token.Deliver(message);
            }
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxMessenger>())
            {
                Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            }
        }
    }
}
