// Stand-in for DevExpress.Mvvm.POCO: builds at run time a subclass of a view model whose virtual auto-properties raise PropertyChanged, whose public methods are commands, and which holds services.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class POCOViewModelAttribute : Attribute { }
}

namespace DevExpress.Mvvm
{
    public interface ISupportParentViewModel
    {
        object ParentViewModel { get; set; }
    }
}

namespace DevExpress.Mvvm.POCO
{
    public interface IPOCOViewModel
    {
        void RaisePropertyChanged(string propertyName);
    }

    public static class ViewModelSource
    {
        private static readonly Dictionary<Type, Type> Types = new Dictionary<Type, Type>();
        private static ModuleBuilder _module;

        /// <summary>Runs the constructor call given as <c>() => new T(...)</c> on the generated subclass of T.</summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            var newExpression = constructorExpression.Body as NewExpression;
            if (newExpression == null)
                throw new ArgumentException("The expression must be a constructor call: () => new T(...).", nameof(constructorExpression));
            object[] args = newExpression.Arguments
                .Select(a => Expression.Lambda<Func<object>>(Expression.Convert(a, typeof(object))).Compile()())
                .ToArray();
            Type pocoType = GetPOCOType(typeof(T));
            ConstructorInfo ctor = pocoType.GetConstructor(newExpression.Constructor.GetParameters().Select(p => p.ParameterType).ToArray());
            try
            {
                return (T)ctor.Invoke(args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        public static Type GetPOCOType(Type type)
        {
            lock (Types)
            {
                Type pocoType;
                if (!Types.TryGetValue(type, out pocoType))
                    Types[type] = pocoType = BuildType(type);
                return pocoType;
            }
        }

        private static Type BuildType(Type baseType)
        {
            if (baseType.IsSealed || !baseType.IsPublic && !baseType.IsNestedPublic)
                throw new InvalidOperationException("A POCO view model must be a public class that is not sealed: " + baseType.FullName);
            if (_module == null)
                _module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCO.Generated"), AssemblyBuilderAccess.Run)
                    .DefineDynamicModule("DevExpress.Mvvm.POCO.Generated");
            var tb = _module.DefineType(baseType.FullName + "_" + Types.Count, TypeAttributes.Public | TypeAttributes.Class, baseType);
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

            foreach (var ctor in baseType.GetConstructors(all).Where(c => c.IsPublic || c.IsFamily || c.IsFamilyOrAssembly))
            {
                var types = ctor.GetParameters().Select(p => p.ParameterType).ToArray();
                var cb = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, types);
                var il = cb.GetILGenerator();
                for (int i = 0; i <= types.Length; i++) il.Emit(OpCodes.Ldarg, i);
                il.Emit(OpCodes.Call, ctor);
                il.Emit(OpCodes.Ret);
            }

            // INotifyPropertyChanged: the base's own event, else one added here.
            FieldBuilder handlerField = null;
            if (!typeof(INotifyPropertyChanged).IsAssignableFrom(baseType))
            {
                tb.AddInterfaceImplementation(typeof(INotifyPropertyChanged));
                handlerField = tb.DefineField("_propertyChanged", typeof(PropertyChangedEventHandler), FieldAttributes.Private);
                var eb = tb.DefineEvent("PropertyChanged", EventAttributes.None, typeof(PropertyChangedEventHandler));
                eb.SetAddOnMethod(DefineHandlerAccessor(tb, handlerField, "add_PropertyChanged", "Combine"));
                eb.SetRemoveOnMethod(DefineHandlerAccessor(tb, handlerField, "remove_PropertyChanged", "Remove"));
            }

            tb.AddInterfaceImplementation(typeof(IPOCOViewModel));
            var raise = tb.DefineMethod("DevExpress.Mvvm.POCO.IPOCOViewModel.RaisePropertyChanged",
                MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                typeof(void), new[] { typeof(string) });
            var ril = raise.GetILGenerator();
            if (handlerField != null)
            {
                ril.Emit(OpCodes.Ldarg_0);
                ril.Emit(OpCodes.Ldfld, handlerField);
            }
            else ril.Emit(OpCodes.Ldnull);
            ril.Emit(OpCodes.Ldarg_0);
            ril.Emit(OpCodes.Ldarg_1);
            ril.Emit(OpCodes.Call, typeof(POCOHelper).GetMethod(nameof(POCOHelper.Raise)));
            ril.Emit(OpCodes.Ret);
            tb.DefineMethodOverride(raise, typeof(IPOCOViewModel).GetMethod(nameof(IPOCOViewModel.RaisePropertyChanged)));

            tb.AddInterfaceImplementation(typeof(ISupportServices));
            var services = tb.DefineMethod("DevExpress.Mvvm.ISupportServices.get_ServiceContainer",
                MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName,
                typeof(IServiceContainer), Type.EmptyTypes);
            var sil = services.GetILGenerator();
            sil.Emit(OpCodes.Ldarg_0);
            sil.Emit(OpCodes.Call, typeof(POCOHelper).GetMethod(nameof(POCOHelper.GetServiceContainer)));
            sil.Emit(OpCodes.Ret);
            tb.DefineMethodOverride(services, typeof(ISupportServices).GetProperty(nameof(ISupportServices.ServiceContainer)).GetMethod);

            // Virtual auto-properties: the override sets the value, then raises PropertyChanged if it changed.
            // Properties with a body of their own raise for themselves and are left alone.
            foreach (var p in baseType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                MethodInfo get = p.GetGetMethod(), set = p.GetSetMethod(true);
                if (get == null || set == null || p.GetIndexParameters().Length > 0 || !(set.IsPublic || set.IsFamily)
                    || !get.IsVirtual || get.IsFinal || !set.IsVirtual || set.IsFinal || !get.IsDefined(typeof(CompilerGeneratedAttribute), false))
                    continue;
                var mb = tb.DefineMethod(set.Name, (set.IsPublic ? MethodAttributes.Public : MethodAttributes.Family) | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                    typeof(void), new[] { p.PropertyType });
                var il = mb.GetILGenerator();
                var old = il.DeclareLocal(typeof(object));
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, get);
                if (p.PropertyType.IsValueType) il.Emit(OpCodes.Box, p.PropertyType);
                il.Emit(OpCodes.Stloc, old);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Call, set);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldloc, old);
                il.Emit(OpCodes.Ldarg_1);
                if (p.PropertyType.IsValueType) il.Emit(OpCodes.Box, p.PropertyType);
                il.Emit(OpCodes.Ldstr, p.Name);
                il.Emit(OpCodes.Call, typeof(POCOHelper).GetMethod(nameof(POCOHelper.PropertySet)));
                il.Emit(OpCodes.Ret);
            }

            // Public methods with at most one parameter become <Name>Command properties (a trailing Async is dropped).
            var names = new HashSet<string>(baseType.GetProperties(all).Select(p => p.Name));
            foreach (var group in baseType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => !m.IsSpecialName && m.DeclaringType != typeof(object) && !m.IsGenericMethodDefinition)
                .GroupBy(m => m.Name))
            {
                var m = group.First();
                if (group.Count() > 1 || m.GetParameters().Length > 1 || (m.ReturnType != typeof(void) && !typeof(Task).IsAssignableFrom(m.ReturnType)))
                    continue;
                string name = (m.Name.EndsWith("Async") ? m.Name.Substring(0, m.Name.Length - 5) : m.Name) + "Command";
                if (!names.Add(name)) continue;
                var getter = tb.DefineMethod("get_" + name, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ICommand), Type.EmptyTypes);
                var il = getter.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, m.Name);
                il.Emit(OpCodes.Call, typeof(POCOHelper).GetMethod(nameof(POCOHelper.GetCommand)));
                il.Emit(OpCodes.Ret);
                tb.DefineProperty(name, PropertyAttributes.None, typeof(ICommand), Type.EmptyTypes).SetGetMethod(getter);
            }
            return tb.CreateType();
        }

        private static MethodBuilder DefineHandlerAccessor(TypeBuilder tb, FieldInfo field, string name, string delegateMethod)
        {
            var mb = tb.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName,
                typeof(void), new[] { typeof(PropertyChangedEventHandler) });
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(Delegate).GetMethod(delegateMethod, new[] { typeof(Delegate), typeof(Delegate) }));
            il.Emit(OpCodes.Castclass, typeof(PropertyChangedEventHandler));
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            return mb;
        }
    }

    /// <summary>Called from the generated subclasses.</summary>
    public static class POCOHelper
    {
        private static readonly ConditionalWeakTable<object, ServiceContainer> Containers = new ConditionalWeakTable<object, ServiceContainer>();
        private static readonly ConditionalWeakTable<object, Dictionary<string, ICommand>> Commands = new ConditionalWeakTable<object, Dictionary<string, ICommand>>();

        public static void PropertySet(object viewModel, object oldValue, object newValue, string propertyName)
        {
            if (!Equals(oldValue, newValue))
                ((IPOCOViewModel)viewModel).RaisePropertyChanged(propertyName);
        }

        /// <summary>Raises through the generated event, or through the base class's own RaisePropertyChanged(string).</summary>
        public static void Raise(PropertyChangedEventHandler handler, object viewModel, string propertyName)
        {
            if (handler != null)
            {
                handler(viewModel, new PropertyChangedEventArgs(propertyName));
                return;
            }
            for (var t = viewModel.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == "RaisePropertyChanged" && !x.IsGenericMethod && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(string));
                if (m != null)
                {
                    m.Invoke(viewModel, new object[] { propertyName });
                    return;
                }
                var f = t.GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    (f.GetValue(viewModel) as PropertyChangedEventHandler)?.Invoke(viewModel, new PropertyChangedEventArgs(propertyName));
                    return;
                }
            }
        }

        public static IServiceContainer GetServiceContainer(object viewModel)
        {
            return Containers.GetValue(viewModel, vm => new ServiceContainer(vm));
        }

        public static ICommand GetCommand(object viewModel, string methodName)
        {
            var commands = Commands.GetOrCreateValue(viewModel);
            lock (commands)
            {
                ICommand command;
                if (!commands.TryGetValue(methodName, out command))
                    commands[methodName] = command = new MethodCommand(viewModel, methodName);
                return command;
            }
        }

        private class MethodCommand : ICommand
        {
            private readonly object _target;
            private readonly MethodInfo _execute, _canExecute;

            public MethodCommand(object target, string methodName)
            {
                _target = target;
                _execute = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
                _canExecute = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == "Can" + methodName && m.ReturnType == typeof(bool) && m.GetParameters().Length == _execute.GetParameters().Length);
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return _canExecute == null || (bool)_canExecute.Invoke(_target, Arguments(parameter));
            }

            public void Execute(object parameter)
            {
                if (CanExecute(parameter))
                    _execute.Invoke(_target, Arguments(parameter));
            }

            private object[] Arguments(object parameter)
            {
                var ps = _execute.GetParameters();
                if (ps.Length == 0) return new object[0];
                var type = ps[0].ParameterType;
                if (parameter != null && !type.IsInstanceOfType(parameter))
                    parameter = TypeDescriptor.GetConverter(type).ConvertFrom(parameter);
                return new[] { parameter };
            }
        }
    }

    public static class POCOViewModelExtensions
    {
        private static IPOCOViewModel AsPOCO(object viewModel)
        {
            var poco = viewModel as IPOCOViewModel;
            if (poco == null)
                throw new InvalidOperationException("The object was not created by ViewModelSource: " + viewModel);
            return poco;
        }

        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> propertyExpression)
        {
            var member = propertyExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression must name a property: x => x.Property.", nameof(propertyExpression));
            AsPOCO(viewModel).RaisePropertyChanged(member.Member.Name);
        }

        /// <summary>Tells that every property may have changed.</summary>
        public static void RaisePropertiesChanged(this object viewModel)
        {
            AsPOCO(viewModel).RaisePropertyChanged(string.Empty);
        }

        /// <summary>The parent given to a view model that supports one (<see cref="ISupportParentViewModel"/>), else null.</summary>
        public static T GetParentViewModel<T>(this object viewModel) where T : class
        {
            return (viewModel as ISupportParentViewModel)?.ParentViewModel as T;
        }

        public static T GetService<T>(this object viewModel, string key = null) where T : class
        {
            var supportServices = viewModel as ISupportServices;
            if (supportServices == null)
                throw new InvalidOperationException("The object was not created by ViewModelSource: " + viewModel);
            return supportServices.ServiceContainer.GetService<T>(key);
        }
    }
}
