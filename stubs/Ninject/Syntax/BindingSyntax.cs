// Stand-in for Ninject's fluent binding syntax: Bind<T>().To<U>() / ToConstant, then the scope.
using Ninject.Activation;

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;

        IBindingInSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T;
    }

    public interface IBindingInSyntax<T>
    {
        void InSingletonScope();

        void InTransientScope();
    }

    internal class BindingSyntax<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
    {
        private readonly Binding _binding;

        public BindingSyntax(Binding binding)
        {
            _binding = binding;
            _binding.Implementation = typeof(T);
        }

        public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T
        {
            _binding.Implementation = typeof(TImplementation);
            return this;
        }

        public IBindingInSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T
        {
            // ToConstant here only stores the value and leaves IsSingleton as it was, whereas
            // Ninject's own ToConstant also gives the binding singleton scope.
            _binding.Constant = value;
            _binding.IsConstant = true;
            return this;
        }

        public void InSingletonScope()
        {
            _binding.IsSingleton = true;
        }

        public void InTransientScope()
        {
            _binding.IsSingleton = false;
        }
    }
}
