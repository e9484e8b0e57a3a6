/*
 * Defines the air temperature display mode for the heat view and links the temperature gradient
 * panel to it. The panel is shown when the heat view mode activates while this mode is enabled in
 * HeatDisplayModeService. It is also shown when this mode activates while the scene already has
 * HeatModelViewMode enabled. Deactivating either one removes the panel. The pattern matches
 * DisplayAirDistributionMode, except that this mode uses TemperaturePanel and is enabled by
 * default.
 */
using System;
using BRASAREX;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Температура воздуха"
    /// </summary>
    class DisplayAirTMode : HeatDisplayModeBase
    {
        public static readonly Guid ModeId = new Guid("a0741d4e-3d1d-4ad9-a770-9e0e7504dacf");
        /// <summary>
        /// Holds the same value as DisplayAirDistributionMode.ExclusiveTokenId, so both air
        /// gradient modes report one exclusive mode id.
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
                    return "Air temperatures";
                
                else                
                    return "Температура воздуха";
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)                
                    return "Paints airways in such colors that denote the corresponding air temperatures.";
                
                else                
                    return "Отображение температуры воздуха в выработках в виде цветной градиентной заливки.";
            }
        }

        /// <summary>
        /// Returns true here, while DisplayAirDistributionMode does not override this property.
        /// </summary>
        public override bool IsEnabledByDefault { get { return true; } }  

        public DisplayAirTMode()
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
        /// Adds the shared TemperaturePanel.Default instance, then selects it by Id.
        /// HideGradientPanel removes it by the same Id.
        /// </summary>
        private void DisplayGradientPanel()
        {
            var pContainer = IoC.Shell.PanelContainer;
            pContainer.AddPanel(TemperaturePanel.Default);
            pContainer.SetCurrentPanel(TemperaturePanel.Default.Id);
        }
        private void HideGradientPanel()
        {
            IoC.Shell.PanelContainer.RemovePanel(TemperaturePanel.Default.Id);
        }
    }
}
