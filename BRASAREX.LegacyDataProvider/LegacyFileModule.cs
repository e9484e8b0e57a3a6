/*
 * Plugs the PLA file data provider into the application: the module reports a fixed id, display
 * and group names and a licence string. Its Initialize binds the provider, a file-drop handler, a
 * menu item and a shell command.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
  /// <summary>
  ///     Модуль провайдера данных для старых (pla файлов)
  /// </summary>
  public class LegacyFileModule : ModuleInfoBase
  {
    public readonly Guid IdValue = new Guid("b2b91058-161e-4e21-a23b-2467313b7330");

    public override Guid Id => IdValue;

    public override string DisplayName => "Провайдер данных для файлов PLA";

    public override string GroupName => IoC.Language.Text(CommonUITextModule.DataProviderId);

    public override string IsLicensedStr => "EAAAADlc/2MVul4GNzeBX8hxtvTZgWEWlYQubM924A2bCGh9";

    public override void Load()
    {
    }

    public override void Initialize()
    {
      Kernel.Bind<IDataProvider>().To<LegacyDataProvider>();
      Kernel.Bind<IFileDataProvider>().To<LegacyDataProvider>();
      // Only the drop handler is bound in singleton scope, so one instance is reused.
      Kernel.Bind<IFileDropHandler>().To<FileDropHandler>().InSingletonScope();
      Kernel.Bind<IMenuItem>().To<OpenSchemaFromPlaFileMenuItem>();
      Kernel.Bind<IShellCommand>().To<OpenSchemaFromPlaFileCommand>();
    }
  }
}
