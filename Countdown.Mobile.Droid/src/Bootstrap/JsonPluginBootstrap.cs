/*
 * Registers the MvvmCross Json plugin loader as an Android bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace Countdown.Mobile.Droid.Bootstrap
{
    public class JsonPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
    {
    }
}
