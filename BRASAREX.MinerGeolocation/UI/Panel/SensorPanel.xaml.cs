/*
 * Shell panel for the positioning journal, placed in the "LeftPanel" container under a short
 * header in English or Russian. It gives itself to the shell as its UI and gets its view model
 * only in Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.MinerGeolocation.UI.Panel
{
    /// <summary>
    /// Панель журнала системы позиционирования
    /// </summary>
    internal partial class SensorPanel : UserControl, IShellPanel
    {
        public static readonly Guid IdValue = new Guid("a416b73f-085f-4542-9d50-51542bd94add");

        public SensorPanel()
        {
            InitializeComponent();
            // The panel starts visible; the shell can change this through the setter.
            PanelIsVisible = true;
        }

        public Guid Id
        {
            get { return IdValue; }
        }

        public string ContainerName
        {
            get { return "LeftPanel"; }
        }

        public string ShortHeader
        {
            get { return IoC.LanguageIsEnglish ? "Positioning" : "Позиционирование"; }
        }

        public double OrderIndex
        {
            get { return 6.1; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The view model subscribes to the scene, so it is made once the shell initializes the panel.
        /// </summary>
        public void Initialize()
        {
            // Each call replaces the data context with a new view model.
            DataContext = new SensorPanelVM();
        }

        /// <summary>
        /// Activation and deactivation change nothing; the view model stays bound.
        /// </summary>
        public void Activate()
        {
        }

        public void Deactivate()
        {
        }
    }
}
