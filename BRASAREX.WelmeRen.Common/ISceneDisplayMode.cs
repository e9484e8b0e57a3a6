using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Scene display mode
    /// </summary>
    public interface ISceneDisplayMode : INotifyPropertyChanged
    {
        /// <summary>
        /// Identifier passed to IScene.EnableDisplayMode and DisableDisplayMode.
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Sort key for ordering display modes.
        /// </summary>
        double OrderIndex { get; }
        string DisplayName { get; }
        string Description { get; }

        /// <summary>
        /// Group, category and subcategory values place the mode in the UI hierarchy, and each
        /// level has its own sort index.
        /// </summary>
        string GroupName { get; }
        double GroupIndex { get; }
        ImageSource GroupIcon { get; }
        Guid CategoryId { get; }
        string CategoryName { get; }
        string CategorySizeDefinition { get; }
        double CategoryIndex { get; }
        ImageSource LargeCategoryIcon { get; }
        ImageSource SmallCategoryIcon { get; }
        string SubCategoryName { get; }
        /// <summary>
        /// Modes that share this token can be switched off together through
        /// IScene.DisableDisplayModesByExclusiveToken, and
        /// IScene.GetEnabledDisplayModeByExclusiveToken returns the one that is enabled.
        /// </summary>
        Guid ExclusiveTokenId { get; }

        /// <summary>
        /// Display mode is enabled (active)
        /// </summary>
        bool IsEnabled { get; set; }
        /// <summary>
        /// Display mode is enabled (active) by default on starting the application
        /// </summary>
        bool IsEnabledByDefault { get; }
        /// <summary>
        /// Display mode is visible in UI
        /// </summary>
        bool IsUIVisible { get; }
        /// <summary>
        /// Display mode takes part in indication of objects
        /// </summary>
        bool IsForIndicator { get; }
        /// <summary>
        /// Controls whether the mode may be turned on when the application starts.
        /// </summary>
        bool CanBeEnabledOnStartup { get; }

        /// <summary>
        /// Tells whether the mode stays enabled under minimal display.
        /// </summary>
        bool IsEnabledForMinimalDisplay { get;}

        /// <summary>
        /// Prepares the mode before it is used.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Returns default list of shortcuts to activate display mode.
        /// </summary>
        /// <returns></returns>
        IEnumerable<KeyboardShortcut> DefaultShortcuts();

        /// <summary>
        /// Raises when display mode is activated
        /// </summary>
        event EventHandler OnActivation;

        /// <summary>
        /// Raises when display mode is deactivated
        /// </summary>
        event EventHandler OnDeactivation;
    }
}
