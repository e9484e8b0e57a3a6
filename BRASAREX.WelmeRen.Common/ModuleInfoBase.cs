using System;
using Ninject;
using Ninject.Modules;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base of every part's module. Load binds what a module always offers (its texts);
    /// Initialize binds its tools and runs only for a module that the activation service holds a
    /// licence key for.
    /// </summary>
    public abstract class ModuleInfoBase : NinjectModule, IModuleInfo
    {
        public abstract Guid Id { get; }

        public abstract string DisplayName { get; }

        public abstract string GroupName { get; }

        public virtual string Version => GetType().Assembly.GetName().Version.ToString();

        public abstract string IsLicensedStr { get; }

        public abstract void Initialize();

        /// <summary>
        /// The module's licence key from the bound activation service; null without one.
        /// </summary>
        public static string ModuleLicenseKey(Guid moduleId)
        {
            return IoC.Default.TryGet<IActivationService>()?.ModuleLicenseKey(moduleId);
        }

        public override void OnLoad(IKernel kernel)
        {
            base.OnLoad(kernel);
            if (!string.IsNullOrEmpty(ModuleLicenseKey(Id)))
                Initialize();
        }
    }

    /// <summary>
    /// Ключ лицензии модуля по его идентификатору, в форме расширения
    /// </summary>
    public static class ModuleLicenseKeyExtensions
    {
        public static string ModuleLicenseKey(this Guid moduleId) => ModuleInfoBase.ModuleLicenseKey(moduleId);
    }
}
