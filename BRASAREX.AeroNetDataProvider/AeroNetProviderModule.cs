/*
 * Registers the .aero_net file loader with the host's dependency container. Initialize binds a
 * menu item and a shell command for opening such files, the DataProvider under both provider
 * interfaces, and one shared file drop handler. Load does nothing, so all wiring happens in
 * Initialize. The module's id, display name and group name are fixed values that the host reads.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    public class AeroNetProviderModule : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("e0cf9f23-778e-4541-98ad-7ebb21c3ede8");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return "Провайдер данных для сетей AeroNet"; }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.DataProviderId); }
        }

        public override string IsLicensedStr
        {
            get { return "EAAAACPHHLf7uXnDYVIGpb1WK3KgdDwerFQ2Pejt5UxZnMIj"; }
        }

        public override void Load()
        {
        }
        public override void Initialize()
        {
            base.Kernel.Bind<IMenuItem>().To<OpenSchemaFromAeroNetFileMenuItem>();
            base.Kernel.Bind<IDataProvider>().To<DataProvider>();
            base.Kernel.Bind<IFileDataProvider>().To<DataProvider>();
            base.Kernel.Bind<IFileDropHandler>().To<FileDropHandler>().InSingletonScope();

            base.Kernel.Bind<IShellCommand>().To<OpenSchemaFromAeroNetFileCommand>();
        }
    }
}
