/*
 * Registers the schema import and export features with the dependency container. Initialize binds
 * the menu entries, the shell commands and two settings handlers, and Load binds the localized UI
 * text modules. Several classes are bound to the same interface, so each binding adds one more
 * implementation and does not replace the one before it. The menu entries shown create their shell
 * commands directly with new and do not resolve them from these bindings.
 */
#region Usings

using System;
using BRASAREX.CadIntegration.Shell_Commands;
using BRASAREX.CadIntegration;
using BRASAREX.CadIntegration.UI.Import_From_Ventsim;
using BRASAREX.CadIntegration.UI.StringConversionBase;
using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.CadIntegration
{
    public class CadIntegrationModule : ModuleInfoBase
    {
        #region Module info

        /// <summary>
        /// Parsed from a constant string, so every instance of the module reports the same Id.
        /// </summary>
        public readonly Guid IdValue = new Guid("f83d3efb-eebb-45af-bf89-572604dfe6cc");

        public override Guid Id
        {
            get { return IdValue; }
        }

        #endregion

        #region Server stuff

        public override void Initialize()
        {
            // Bind DI
            Kernel.Bind<IMenuItem>().To<AddFromXmlMenuItem>();
            Kernel.Bind<IMenuItem>().To<AddFromDxfMenuItem>();
            Kernel.Bind<IMenuItem>().To<ExportToXmlMenuItem>();
            Kernel.Bind<IMenuItem>().To<AddFromCsvMenuItem>();
            Kernel.Bind<IMenuItem>().To<AddFromVentsimItem>();
            Kernel.Bind<IMenuItem>().To<ExportToDxfMenuItem>();
            Kernel.Bind<IMenuItem>().To<ExportToCsvMenuItem>();
            Kernel.Bind<IMenuItem>().To<ExportToTxtMenuItem>();
            Kernel.Bind<IMenuItem>().To<ExportToRallatec3DMenuItem>();

            Kernel.Bind<IShellCommand>().To<AddFromXmlShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddFromDxfShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToXmlShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToDxfShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToCsvShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToTxtShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToRallatec3DShellCommand>();

            // InSingletonScope makes the container hand out one shared instance of each settings
            // handler, so any state a handler keeps is shared by everything that resolves it.
            Kernel.Bind<ISettingsHandler>().To<ScaleFactorHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<UnitOfLengthHandler>().InSingletonScope();
        }

        #endregion

        #region Client stuff

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Schema import" : "Импорт схемы"; }
        }

        public override string GroupName
        {
            // Unlike DisplayName, the group label comes from the language service's common text
            // module, not from an inline English or Russian choice.
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr => "EAAAACoYU7XWBos8C/3d5E5zaKExMfd7ETU0C7OOZdziFLQr";

        public override void Load()
        {
            // Each binding adds one more text module for the language service, covering the import
            // and export forms.
            Kernel.Bind<IUITextModule>().To<ImportFormText>();
            Kernel.Bind<IUITextModule>().To<DxfSchemaProviderText>();
            Kernel.Bind<IUITextModule>().To<ConversionCsvFormText>();
            Kernel.Bind<IUITextModule>().To<ExportCsvFormText>();
        }


        #endregion
    }
}
