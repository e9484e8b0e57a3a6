// Stand-in for Ninject's binding and its activation: what a service resolves to, and the scope.
using System;
using Ninject.Parameters;

namespace Ninject.Activation
{
    public class Binding
    {
        private readonly object _lock = new object();
        private object _instance;

        public Binding(Type service)
        {
            Service = service;
        }

        public Type Service { get; }

        public Type Implementation { get; set; }

        public object Constant { get; set; }

        public bool IsConstant { get; set; }

        public bool IsSingleton { get; set; }

        /// <summary>The constant, the one instance of a singleton, or a new instance.</summary>
        public object Activate(StandardKernel kernel, ConstructorArgument[] arguments)
        {
            if (IsConstant)
                return Constant;
            if (!IsSingleton)
                return kernel.Create(Implementation, arguments);
            lock (_lock)
                return _instance ?? (_instance = kernel.Create(Implementation, arguments));
        }
    }
}
