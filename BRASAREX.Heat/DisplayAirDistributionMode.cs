/*
 * Defines the air distribution display mode for the heat view and links an air distribution
 * gradient panel to it. The constructor subscribes to four events. The panel is shown when the
 * heat view mode activates while this mode is enabled in HeatDisplayModeService. It is also shown
 * when this mode activates while the scene already has HeatModelViewMode enabled, so it appears
 * only once both are on. Deactivating either one removes the panel without any check.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Распределение воздуха"
    /// </summary>
    class DisplayAirDistributionMode : HeatDisplayModeBase
    {
        public static readonly Guid ModeId = new Guid("ecaec987-7618-4547-b11c-cccc811984d3");
        /// <summary>
        /// Holds the same value as DisplayAirTMode.ExclusiveTokenId, so both air gradient modes
        /// report one exclusive mode id.
        /// </summary>
        public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

        public override Guid Id
        {
            get { return ModeId; }
        }
        public override Guid ExclusiveModeId
        {
            get { return ExclusiveTokenId; }
        }        

        public override string DiplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)                
                    return "Air distribution";                
                else
                    return "Распределение воздуха";
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Paints airways in such colors that denote the corresponding air distribution.";
                else
                    return "Отображение распределения воздуха в выработках в виде цветной градиентной заливки.";
            }
        }

        public DisplayAirDistributionMode()
        {
            OnHeatViewModeActivation += (o, e) =>
            {
                if (HeatDisplayModeService.Default.DisplayModeIsEnabled(ModeId))
                    DisplayGradientPanel();
            };
            OnHeatViewModeDeactivation += (o, e) => HideGradientPanel();

            OnActivation += (o, e) =>
            {
                if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
                    DisplayGradientPanel();
            };
            OnDeactivation += (o, e) => HideGradientPanel();
        }

        /// <summary>
        /// Adds the shared AirDistributionPanel.Default instance, then makes it current by its Id.
        /// HideGradientPanel removes it by that same Id, so the two must keep using the same panel.
        /// </summary>
        private void DisplayGradientPanel()
        {
            var pContainer = IoC.Shell.PanelContainer;
            pContainer.AddPanel(AirDistributionPanel.Default);
            pContainer.SetCurrentPanel(AirDistributionPanel.Default.Id);
        }
        private void HideGradientPanel()
        {
            IoC.Shell.PanelContainer.RemovePanel(AirDistributionPanel.Default.Id);
        }
    }
}
