// Stand-in for MvvmCross's binding (MvvmCross.Binding.*): binding contexts, the fluent binding set,
// BindingInflate with the layouts' local:MvxBind and local:MvxItemTemplate, value converters found
// by name, and the Color and Visibility plugins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding
{
    /// <summary>
    /// Value converters by name: a converter class's name less "ValueConverter" or "Converter".
    /// </summary>
    public static class MvxValueConverterRegistry
    {
        private static readonly Dictionary<string, IMvxValueConverter> Converters = new Dictionary<string, IMvxValueConverter>();

        public static void Register(string name, IMvxValueConverter converter) => Converters[name] = converter;

        public static void RegisterAll(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IMvxValueConverter).IsAssignableFrom(t)))
            {
                var name = type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - "ValueConverter".Length)
                    : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - "Converter".Length)
                    : type.Name;
                Register(name, (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        public static IMvxValueConverter Find(string name)
            => Converters.TryGetValue(name, out var converter) ? converter : throw new KeyNotFoundException($"No value converter named {name}");
    }

    /// <summary>
    /// One binding from a source path on the data context to a target property: one-way, two-way
    /// for EditText Text and CompoundButton Checked, and Click running the bound command.
    /// </summary>
    public class MvxPropertyBinding : IDisposable
    {
        private readonly object target;
        private readonly string targetName;
        private readonly string[] path;
        private readonly IMvxValueConverter converter;
        private readonly object converterParameter;
        private readonly List<INotifyPropertyChanged> watched = new List<INotifyPropertyChanged>();
        private object source;
        private bool updatingTarget;

        public MvxPropertyBinding(object target, string targetName, string sourcePath, IMvxValueConverter converter = null, object converterParameter = null)
        {
            this.target = target;
            this.targetName = targetName;
            path = string.IsNullOrEmpty(sourcePath) || sourcePath == "." ? new string[0] : sourcePath.Split('.');
            this.converter = converter;
            this.converterParameter = converterParameter;

            if (targetName == "Click")
            {
                ((View)target).Click += (s, e) => Execute(Read());
            }
            else if (targetName == "Text" && target is EditText editText)
            {
                editText.TextChanged += (s, e) => WriteBack(editText.Text);
            }
            else if (targetName == "Checked" && target is CompoundButton button)
            {
                button.CheckedChange += (s, e) => WriteBack(e.IsChecked);
            }
        }

        public void SetSource(object newSource)
        {
            source = newSource;
            UpdateTarget();
        }

        public void Dispose()
        {
            Unwatch();
            source = null;
        }

        private static void Execute(object command)
        {
            if (command is ICommand c && c.CanExecute(null))
            {
                c.Execute(null);
            }
        }

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || path.Contains(e.PropertyName))
            {
                UpdateTarget();
            }
        }

        private void Unwatch()
        {
            watched.ForEach(w => w.PropertyChanged -= OnSourceChanged);
            watched.Clear();
        }

        /// <summary>
        /// The value at the end of the path, watching each object on the way for changes.
        /// </summary>
        private object Read()
        {
            Unwatch();
            var value = source;
            foreach (var name in path)
            {
                if (value == null)
                {
                    return null;
                }
                if (value is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnSourceChanged;
                    watched.Add(notifying);
                }
                value = value.GetType().GetProperty(name)?.GetValue(value);
            }
            return value;
        }

        private void UpdateTarget()
        {
            var value = Read();
            if (targetName == "Click" || source == null)
            {
                return;
            }
            var property = target.GetType().GetProperty(targetName) ?? throw new MissingMemberException(target.GetType().Name, targetName);
            if (converter != null)
            {
                value = converter.Convert(value, property.PropertyType, converterParameter, CultureInfo.CurrentUICulture);
            }
            updatingTarget = true;
            try
            {
                property.SetValue(target, Coerce(value, property.PropertyType));
            }
            finally
            {
                updatingTarget = false;
            }
        }

        private void WriteBack(object value)
        {
            if (updatingTarget || source == null || path.Length == 0)
            {
                return;
            }
            var owner = source;
            foreach (var name in path.Take(path.Length - 1))
            {
                owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
            }
            var property = owner?.GetType().GetProperty(path.Last());
            if (property?.SetMethod != null && property.SetMethod.IsPublic)
            {
                property.SetValue(owner, Coerce(value, property.PropertyType));
            }
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "Target Source[, Converter=Name][, ConverterParameter=Value]; ..." for one view.
        /// </summary>
        public static IEnumerable<MvxPropertyBinding> Parse(object target, string bindText)
        {
            foreach (var description in bindText.Split(';').Select(d => d.Trim()).Where(d => d.Length > 0))
            {
                var space = description.IndexOfAny(new[] { ' ', '\t' });
                var targetName = space < 0 ? description : description.Substring(0, space);
                var parts = (space < 0 ? string.Empty : description.Substring(space + 1)).Split(',').Select(p => p.Trim()).ToArray();
                var options = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2))
                    .ToDictionary(p => p[0].Trim(), p => p[1].Trim().Trim('\'', '"'));
                yield return new MvxPropertyBinding(target, targetName, parts[0],
                    options.TryGetValue("Converter", out var converter) ? MvxValueConverterRegistry.Find(converter) : null,
                    options.TryGetValue("ConverterParameter", out var parameter) ? parameter : null);
            }
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    using MvvmCross.Binding;

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void Add(MvxPropertyBinding binding);
        void ClearAllBindings();
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxPropertyBinding> bindings = new List<MvxPropertyBinding>();
        private object dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            this.dataContext = dataContext;
        }

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                bindings.ForEach(b => b.SetSource(value));
            }
        }

        public void Add(MvxPropertyBinding binding)
        {
            bindings.Add(binding);
            binding.SetSource(dataContext);
        }

        public void ClearAllBindings()
        {
            bindings.ForEach(b => b.Dispose());
            bindings.Clear();
        }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxFluentBindingDescription<TTarget, TSource>
    {
        internal MvxFluentBindingDescription(TTarget target)
        {
            Target = target;
        }

        internal TTarget Target { get; }
        internal string TargetName { get; private set; }
        internal string SourcePath { get; private set; }

        public MvxFluentBindingDescription<TTarget, TSource> For<TProperty>(Expression<Func<TTarget, TProperty>> targetProperty)
        {
            TargetName = MvxFluentBindingDescriptionSet<object, TSource>.PathOf(targetProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To<TProperty>(Expression<Func<TSource, TProperty>> sourceProperty)
        {
            SourcePath = MvxFluentBindingDescriptionSet<object, TSource>.PathOf(sourceProperty.Body);
            return this;
        }

    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class
    {
        private readonly IMvxBindingContextOwner owner;
        private readonly List<Func<MvxPropertyBinding>> descriptions = new List<Func<MvxPropertyBinding>>();

        public MvxFluentBindingDescriptionSet(IMvxBindingContextOwner owner)
        {
            this.owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target)
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            descriptions.Add(() => new MvxPropertyBinding(description.Target, description.TargetName, description.SourcePath));
            return description;
        }

        public void Apply()
        {
            descriptions.ForEach(d => owner.BindingContext.Add(d()));
            descriptions.Clear();
        }

        internal static string PathOf(Expression expression)
        {
            var names = new List<string>();
            while (expression is UnaryExpression unary)
            {
                expression = unary.Operand;
            }
            while (expression is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                expression = member.Expression;
            }
            return string.Join(".", names);
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    using MvvmCross.Binding;
    using MvvmCross.Droid.Support.V7.RecyclerView;

    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
        Context BindingContextHost { get; }
    }

    public static class MvxBindingInflateExtensions
    {
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => Inflate(owner.BindingContextHost, resourceId, viewGroup, owner.BindingContext);

        /// <summary>
        /// Inflates the layout and binds each view's local:MvxBind to the context; a list's
        /// local:MvxItemTemplate names its item layout.
        /// </summary>
        public static View Inflate(Context context, int resourceId, ViewGroup viewGroup, IMvxBindingContext bindingContext)
        {
            return new LayoutInflater(context).Inflate(resourceId, viewGroup, (view, attrs) =>
            {
                var template = attrs.GetAttributeValue(null, "MvxItemTemplate");
                if (template != null && view is MvxRecyclerView list)
                {
                    list.ItemTemplateId = Android.AndroidHost.ResourceId("Layout", template.Substring(template.IndexOf('/') + 1));
                }
                var bind = attrs.GetAttributeValue(null, "MvxBind");
                if (bind != null)
                {
                    foreach (var binding in MvxPropertyBinding.Parse(view, bind))
                    {
                        bindingContext.Add(binding);
                    }
                }
            });
        }
    }
}

namespace MvvmCross.Plugins.Visibility
{
    using MvvmCross.Binding;
    using MvvmCross.Platform.Plugins;

    public class MvxVisibilityValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? ViewStates.Visible : ViewStates.Gone;
    }

    public class MvxInvertedVisibilityValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? ViewStates.Gone : ViewStates.Visible;
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            MvxValueConverterRegistry.Register("Visibility", new MvxVisibilityValueConverter());
            MvxValueConverterRegistry.Register("InvertedVisibility", new MvxInvertedVisibilityValueConverter());
        }
    }
}

namespace MvvmCross.Plugins.Color
{
    using MvvmCross.Binding;
    using MvvmCross.Platform.Plugins;

    /// <summary>
    /// A colour given as "#RRGGBB" or "#AARRGGBB" text to the platform's colour.
    /// </summary>
    public class MvxNativeColorValueConverter : MvxValueConverter<string, Android.Graphics.Color>
    {
        protected override Android.Graphics.Color Convert(string value, Type targetType, object parameter, CultureInfo culture) => Android.Graphics.Color.ParseColor(value);
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxValueConverterRegistry.Register("NativeColor", new MvxNativeColorValueConverter());
    }
}
