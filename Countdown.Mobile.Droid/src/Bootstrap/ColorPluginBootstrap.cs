/*
 * Registers the MvvmCross Color plugin loader as an Android bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace Countdown.Mobile.Droid.Bootstrap
{
    public class ColorPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Color.PluginLoader>
    {
    }
}
