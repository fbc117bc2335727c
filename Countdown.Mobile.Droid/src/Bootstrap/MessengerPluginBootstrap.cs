/*
 * Registers the MvvmCross Messenger plugin loader as an Android bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace Countdown.Mobile.Droid.Bootstrap
{
    public class MessengerPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }
}
