/*
 * Loads a ModuleInfoBase subclass into a fresh Ninject kernel to show its two binding paths: Load
 * binds the module as IText and Initialize binds it as ITool. With no licence key from the
 * activation service, only the IText binding appears. The module itself is still registered with
 * the kernel.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// A part's module always binds its texts, but its tools only with a licence key from the
    /// activation service.
    /// </summary>
    [Collection("IoC")]
    public class ModuleLicenceTests
    {
        public interface IText
        {
        }

        public interface ITool
        {
        }

        private class Part : ModuleInfoBase, IText, ITool
        {
            public override Guid Id { get; } = Guid.NewGuid();

            public override string DisplayName => "Part";

            public override string GroupName => "Parts";

            public override string IsLicensedStr => "";

            public override void Initialize()
            {
                // This is the binding the test expects to be missing, which shows Initialize is
                // not run for an unlicensed module.
                Kernel.Bind<ITool>().ToConstant(this);
            }

            public override void Load()
            {
                Kernel.Bind<IText>().ToConstant(this);
            }
        }

        [Fact]
        public void UnlicensedModuleBindsNoTools()
        {
            IoC.SkipAssemblyLoading = true;
            // A new kernel keeps these bindings out of IoC.Default.
            var kernel = new StandardKernel();

            kernel.Load(new Part());

            Assert.Single(kernel.GetAll<IText>());
            Assert.Empty(kernel.GetAll<ITool>());
            Assert.IsType<Part>(kernel.GetModules().Single());
        }
    }
}
