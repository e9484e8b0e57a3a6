/*
 * Declares an internal contract for loading and saving a CadSchema, with a file name, operation
 * name and WPF settings element.
 */
using System;
using BRASAREX;
using System.Windows;
using BRASAREX.CadIntegration;
using System.Runtime.CompilerServices;

namespace BRASAREX.CadIntegration
{
    internal interface ICadSchemaProvider
    {
        #region Type Members

        CadSchema Load();
        void Save(CadSchema cadSchema);
        string FileName { get; }
        string OperationName { get; }
        FrameworkElement SettingsUI { get;}

        #endregion Type Members
    }
}
