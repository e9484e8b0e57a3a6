// Stand-in for Ninject's IKernel and StandardKernel: bindings kept in order of registration,
// resolution with constructor injection from the kernel, and module loading from assemblies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject
{
    /// <summary>
    /// This IKernel declares only Bind. Ninject's IKernel also declares Load, GetModules and,
    /// through its base interfaces, resolution, so code typed against this interface can only bind.
    /// </summary>
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
    }

    /// <summary>Thrown when a service can't be resolved.</summary>
    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        private readonly List<NinjectModule> _modules = new List<NinjectModule>();

        public IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding(typeof(T));
            lock (_bindings)
            {
                if (!_bindings.TryGetValue(typeof(T), out var bindings))
                    _bindings.Add(typeof(T), bindings = new List<Binding>());
                bindings.Add(binding);
            }
            return new BindingSyntax<T>(binding);
        }

        public T Get<T>(params ConstructorArgument[] arguments)
        {
            return (T)Resolve(typeof(T), arguments, true);
        }

        /// <summary>Null when nothing or more than one binding matches, or the activation fails.</summary>
        public T TryGet<T>(params ConstructorArgument[] arguments)
        {
            try
            {
                return (T)Resolve(typeof(T), arguments, false);
            }
            catch (ActivationException)
            {
                return default(T);
            }
        }

        public IEnumerable<T> GetAll<T>()
        {
            return BindingsOf(typeof(T)).Select(b => (T)b.Activate(this, new ConstructorArgument[0])).ToList();
        }

        public IEnumerable<object> GetAll(Type service)
        {
            return BindingsOf(service).Select(b => b.Activate(this, new ConstructorArgument[0])).ToList();
        }

        /// <summary>Loads every module of the assemblies that can be created without arguments.</summary>
        public void Load(IEnumerable<Assembly> assemblies)
        {
            foreach (var assembly in assemblies)
            {
                if (assembly.IsDynamic)
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in types.Where(t => typeof(NinjectModule).IsAssignableFrom(t) && !t.IsAbstract
                                                      && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    Load((NinjectModule)Activator.CreateInstance(type));
                }
            }
        }

        public void Load(params NinjectModule[] modules)
        {
            foreach (var module in modules)
            {
                if (_modules.Any(m => m.Name == module.Name))
                    throw new NotSupportedException("Module " + module.Name + " is already loaded.");
                _modules.Add(module);
                module.OnLoad(this);
            }
        }

        public IEnumerable<NinjectModule> GetModules()
        {
            return _modules.ToArray();
        }

        private List<Binding> BindingsOf(Type service)
        {
            lock (_bindings)
                return _bindings.TryGetValue(service, out var bindings) ? bindings.ToList() : new List<Binding>();
        }

        private object Resolve(Type service, ConstructorArgument[] arguments, bool unique)
        {
            var bindings = BindingsOf(service);
            if (bindings.Count > 1)
                throw new ActivationException("More than one binding of " + service.FullName + ".");
            if (bindings.Count == 1)
                return bindings[0].Activate(this, arguments);
            if (IsSelfBindable(service))
                return Create(service, arguments);
            throw new ActivationException("No binding of " + service.FullName + ".");
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string)
                   && !type.IsArray && !typeof(Delegate).IsAssignableFrom(type);
        }

        /// <summary>
        /// Builds the type through its constructor with the most parameters that can all be had:
        /// a ConstructorArgument of that name, a binding, all bindings for IEnumerable/arrays,
        /// a concrete class, or the parameter's default value.
        /// </summary>
        internal object Create(Type type, ConstructorArgument[] arguments)
        {
            // Only parameter count orders the constructors here. Ninject first picks a constructor
            // marked with its Inject attribute, and this stub ignores that attribute.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                var values = new object[parameters.Length];
                var ok = true;
                for (int i = 0; i < parameters.Length && ok; i++)
                    ok = TryValue(parameters[i], arguments, out values[i]);
                if (ok)
                {
                    try
                    {
                        return ctor.Invoke(values);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            throw new ActivationException("No constructor of " + type.FullName + " can be satisfied.");
        }

        private bool TryValue(ParameterInfo parameter, ConstructorArgument[] arguments, out object value)
        {
            var argument = arguments.FirstOrDefault(a => a.Name == parameter.Name);
            if (argument != null)
            {
                value = argument.Value;
                return true;
            }
            var type = parameter.ParameterType;
            var element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = BindingsOf(element).Select(b => b.Activate(this, new ConstructorArgument[0])).ToList();
                var array = Array.CreateInstance(element, items.Count);
                ((IList)items).CopyTo(array, 0);
                value = array;
                return true;
            }
            var bindings = BindingsOf(type);
            if (bindings.Count == 1 || (bindings.Count == 0 && IsSelfBindable(type)))
            {
                value = Resolve(type, new ConstructorArgument[0], true);
                return true;
            }
            value = parameter.HasDefaultValue ? parameter.DefaultValue : null;
            return parameter.HasDefaultValue;
        }
    }
}
