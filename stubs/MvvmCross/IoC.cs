// Stand-in for MvvmCross's IoC (MvvmCross.Platform.IoC and the static Mvx): singletons, lazy
// singletons, constructor injection and, when the options ask for it,
// injection of every settable interface property that can be resolved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    /// <summary>
    /// Only two choices here; MvvmCross also has MvxInjectInterfaceProperties, which injects only
    /// interface properties marked with its MvxInject attribute.
    /// </summary>
    public enum MvxPropertyInjection
    {
        None,
        AllInterfaceProperties
    }

    /// <summary>
    /// MvvmCross's options also carry ThrowIfPropertyInjectionFails; this stub has no such switch
    /// and injects only the properties it can resolve.
    /// </summary>
    public class MvxPropertyInjectorOptions
    {
        public MvxPropertyInjection InjectIntoProperties { get; set; }

        public static MvxPropertyInjectorOptions All => new MvxPropertyInjectorOptions { InjectIntoProperties = MvxPropertyInjection.AllInterfaceProperties };
    }

    public class MvxIocOptions
    {
        public MvxPropertyInjectorOptions PropertyInjectorOptions { get; set; } = new MvxPropertyInjectorOptions();
    }

    /// <summary>
    /// Only lazy singleton registration is offered here; MvvmCross's provider also registers types
    /// built anew on each Resolve, and has TryResolve and GetSingleton.
    /// </summary>
    public interface IMvxIoCProvider
    {
        bool CanResolve(Type type);
        object Resolve(Type type);
        void RegisterSingleton(Type type, Func<object> factory);
        object IoCConstruct(Type type);
    }

    public class MvxSimpleIoCContainer : MvxSingleton<IMvxIoCProvider>, IMvxIoCProvider
    {
        private readonly object locker = new object();
        private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();
        private readonly MvxIocOptions options;

        private MvxSimpleIoCContainer(MvxIocOptions options)
        {
            this.options = options ?? new MvxIocOptions();
        }

        /// <summary>
        /// Starts a new, empty container; it replaces any earlier one.
        /// </summary>
        public static IMvxIoCProvider Initialize(MvxIocOptions options = null) => new MvxSimpleIoCContainer(options);

        public bool CanResolve(Type type)
        {
            lock (locker)
            {
                return factories.ContainsKey(type);
            }
        }

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (locker)
            {
                if (!factories.TryGetValue(type, out factory))
                {
                    throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
                }
            }
            return factory();
        }

        public void RegisterSingleton(Type type, Func<object> factory)
        {
            var instance = new Lazy<object>(factory);
            lock (locker)
            {
                factories[type] = () => instance.Value;
            }
        }

        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).OrderByDescending(c => c.GetParameters().Length);
            var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
                ?? throw new MvxIoCResolveException("No constructor of {0} can be resolved", type.FullName);

            var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());

            if (options.PropertyInjectorOptions.InjectIntoProperties == MvxPropertyInjection.AllInterfaceProperties)
            {
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.PropertyType.IsInterface && p.CanWrite && p.SetMethod.IsPublic && CanResolve(p.PropertyType)))
                {
                    property.SetValue(instance, Resolve(property.PropertyType));
                }
            }
            return instance;
        }
    }
}

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
        }
    }

    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string messageFormat, params object[] args) : base(messageFormat, args)
        {
        }
    }
}

namespace MvvmCross.Platform
{
    using MvvmCross.Platform.IoC;
    using MvvmCross.Platform.Platform;

    public static class Mvx
    {
        private static IMvxIoCProvider Ioc => MvxSingleton<IMvxIoCProvider>.Instance ?? MvxSimpleIoCContainer.Initialize();

        public static bool CanResolve<T>() where T : class => Ioc.CanResolve(typeof(T));

        public static T Resolve<T>() where T : class => (T)Ioc.Resolve(typeof(T));

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = CanResolve<T>() ? Resolve<T>() : null;
            return resolved != null;
        }

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => Ioc.RegisterSingleton(typeof(TInterface), () => instance);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Ioc.RegisterSingleton(typeof(TInterface), () => Ioc.IoCConstruct(typeof(TType)));

        public static T IocConstruct<T>() where T : class => (T)Ioc.IoCConstruct(typeof(T));

        public static object IocConstruct(Type type) => Ioc.IoCConstruct(type);

        public static void Trace(MvxTraceLevel level, string message, params object[] args)
            => MvxTrace.Instance?.Trace(level, "mvx", args.Length == 0 ? message : string.Format(message, args));
    }
}
