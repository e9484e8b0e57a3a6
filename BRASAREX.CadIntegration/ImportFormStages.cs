/*
 * Names two import-form stages; ExtraSettings has value zero, so it is the default.
 */
using BRASAREX;
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using System.Windows;
using BRASAREX.CadIntegration;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.CadIntegration
{
    internal enum ImportFormStages
    {
        ExtraSettings,
        MainSettings
    }
}
