// Stand-in for Ninject's NinjectModule: a set of bindings loaded into a kernel.
namespace Ninject.Modules
{
    public abstract class NinjectModule
    {
        public IKernel Kernel { get; private set; }

        public virtual string Name => GetType().FullName;

        /// <summary>Called by the kernel that loads the module.</summary>
        public virtual void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public abstract void Load();
    }
}
