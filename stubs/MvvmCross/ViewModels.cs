// Stand-in for MvvmCross.Core.ViewModels: view models with change notification by name and by
// expression, navigation requests handed to the presenter that the platform registers, and the
// lifecycle (Init methods called with the navigation parameters, then Start).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>
    /// Only Init and Start here; MvvmCross's view models also have SaveState and ReloadState for
    /// saved bundles.
    /// </summary>
    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);
        void Start();
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> parameterValues)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterValues ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; }
        public IDictionary<string, string> ParameterValues { get; }
    }

    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string whichProperty)
        {
            // Raised on the calling thread; MvvmCross's MvxNotifyPropertyChanged by default
            // dispatches PropertyChanged to the UI thread.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public void Init(IMvxBundle parameters)
        {
            InitFromBundle(parameters);
        }

        public virtual void Start()
        {
        }

        /// <summary>
        /// Calls each public Init method of the view model, filling its parameters by name from
        /// the bundle.
        /// </summary>
        protected virtual void InitFromBundle(IMvxBundle parameters)
        {
            var data = parameters?.Data ?? new Dictionary<string, string>();
            foreach (var method in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "Init" && m.DeclaringType != typeof(MvxViewModel)))
            {
                var arguments = method.GetParameters().Select(p => ReadParameter(data, p)).ToArray();
                method.Invoke(this, arguments);
            }
        }

        private static object ReadParameter(IDictionary<string, string> data, ParameterInfo parameter)
        {
            var type = parameter.ParameterType;
            if (!data.TryGetValue(parameter.Name, out var text))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        protected bool ShowViewModel<TViewModel>(IDictionary<string, string> parameterValues = null) where TViewModel : IMvxViewModel
        {
            if (!Mvx.TryResolve(out IMvxViewPresenter presenter))
            {
                return false;
            }
            presenter.Show(new MvxViewModelRequest(typeof(TViewModel), parameterValues));
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            if (!Mvx.TryResolve(out IMvxViewPresenter presenter))
            {
                return false;
            }
            presenter.Close(viewModel);
            return true;
        }
    }

    /// <summary>
    /// Builds a requested view model through the IoC and runs its lifecycle.
    /// </summary>
    public class MvxViewModelLoader
    {
        /// <summary>
        /// Takes no saved state, unlike MvvmCross's loader, which also reloads a saved bundle into
        /// the view model between Init and Start.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            viewModel.Init(new MvxBundle(request.ParameterValues));
            viewModel.Start();
            return viewModel;
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel), null));
        }
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}

namespace MvvmCross.Core.Views
{
    using MvvmCross.Core.ViewModels;

    /// <summary>
    /// Shows and closes the views of view models; the platform registers it.
    /// </summary>
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void Close(IMvxViewModel viewModel);
    }
}
