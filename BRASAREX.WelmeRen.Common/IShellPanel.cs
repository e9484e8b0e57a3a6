using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// A panel hosted in IShellPanelService and addressed by Id.
    /// </summary>
    public interface IShellPanel
    {
        Guid Id { get; }
        /// <summary>
        /// Name of the container region that holds the panel.
        /// </summary>
        string ContainerName { get; }
        /// <summary>
        /// <para>For vertical layout - Shows up at top of container near caption.</para>
        /// <para>For horizontal layout - Shows up at the right side of container near caption</para>
        /// </summary>
        string ShortHeader { get; }
        /// <summary>
        /// Sort key within the container.
        /// </summary>
        double OrderIndex { get; }
        FrameworkElement UI { get; }
        bool PanelIsVisible { get; set; }
        /// <summary>
        /// When true, the panel applies only in edit mode.
        /// </summary>
        bool IsForEditModeOnly { get; }
        /// <summary>
        /// Initialize runs once. Activate and Deactivate follow panel switches.
        /// </summary>
        void Initialize();
        void Activate();
        void Deactivate();
    }
}
