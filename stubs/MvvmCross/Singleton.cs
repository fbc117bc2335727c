// Stand-in for MvvmCross.Platform.Core.MvxSingleton<T>: the last created instance is the one served.
namespace MvvmCross.Platform.Core
{
    public abstract class MvxSingleton<TInterface> where TInterface : class
    {
        public static TInterface Instance { get; private set; }

        protected MvxSingleton()
        {
            Instance = this as TInterface;
        }
    }
}
