// Stand-in for MvvmCross's plugin loading (MvvmCross.Platform.Plugins): a bootstrap action names a
// plugin loader, and running it loads that plugin once.
using System;

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction where TPluginLoader : IMvxPluginLoader, new()
    {
        public virtual void Run()
        {
            new TPluginLoader().EnsureLoaded();
        }
    }
}

namespace MvvmCross.Plugins.Json
{
    using MvvmCross.Platform;
    using MvvmCross.Platform.Plugins;
    using MvvmCross.Platform.Platform;
    using Newtonsoft.Json;

    /// <summary>
    /// Hands on to Newtonsoft.Json.
    /// </summary>
    public class MvxJsonConverter : IMvxJsonConverter
    {
        public string SerializeObject(object toSerialise) => JsonConvert.SerializeObject(toSerialise);

        public T DeserializeObject<T>(string inputText) => JsonConvert.DeserializeObject<T>(inputText);
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxJsonConverter>())
            {
                Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            }
        }
    }
}
