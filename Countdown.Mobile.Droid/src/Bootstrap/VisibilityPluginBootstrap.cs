/*
 * Registers the MvvmCross Visibility plugin loader as an Android bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace Countdown.Mobile.Droid.Bootstrap
{
    public class VisibilityPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Visibility.PluginLoader>
    {
    }
}
