/*
 * Registers the sensors panel with the shell in its "LeftPanel" container at order index 6, with
 * an English or Russian header chosen by the IoC language flag; the panel is not limited to edit
 * mode.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirControlSensors
{
    internal partial class MeasurementPanel : UserControl, IShellPanel
	{
		public static readonly Guid IdValue = new Guid("E615B1F0-9398-4caf-BFFB-1A90D35D0FA2");
		public MeasurementPanel()
		{
			this.InitializeComponent();
            PanelIsVisible = true;
		}

        #region IShellPanel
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
            get { return IoC.LanguageIsEnglish ? "Sensors" : "Датчики"; }
        }

        public double OrderIndex
        {
            get
            {
                return 6;
            }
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

        public void Initialize()
        {
            // The view model is created only when the shell calls Initialize, so bindings are
            // empty before that; each call replaces it with a fresh one.
            DataContext = new MeasurementPanelVM();
        }
        public void Activate()
        {
        }
        public void Deactivate()
        {
        }
        #endregion
    }
}
