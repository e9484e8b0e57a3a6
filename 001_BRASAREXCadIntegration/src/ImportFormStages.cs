using BRASAREX.GarsaVoShell.Tables;
using BRASAREX.GarsaVoShell.ViewModels;
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.GarsaVoShell.ViewModels.Commands;
using BRASAREX.Dxf;
using BRASAREX.Dxf.Shapes;
using System.Windows;
using BRASAREX.Dxf.Utilities;
using BRASAREX.GarsaVoShell.Dependency.Dialogs;
using BRASAREX.GarsaVoShell.Dependency.Tables;
using BRASAREX.CadIntegration.ViewModels;
using BRASAREX.Utilities.GarsaVoShell.Plugins;
using BRASAREX.GarsaVoShell.IoC.Contracts;
using BRASAREX.GarsaVoShell.Core;
using BRASAREX.L10n;
using BRASAREX.GarsaVoShell.Core.Contracts;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// With no explicit values, ExtraSettings is 0 and therefore the default stage. Reordering the
    /// members changes that.
    /// </summary>
    internal enum ImportFormStages
    {
        ExtraSettings,
        MainSettings
    }
}
