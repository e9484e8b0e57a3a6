/*
 * Indicator display mode for the calculated air temperature, shown at rib end nodes under the end
 * node indicators subcategory. Its constructor hooks activation so that the scene's end node
 * display mode is switched on too, the same way DisplayRibEndNodeGasConcentrationMode does. Texts
 * switch between Russian and English on the current language flag, and the unit string follows the
 * current unit system for air temperature.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode that shows air temperatures in rib end nodes.
    /// Enables the rib end node display mode automatically on activation.
    /// </summary>
    internal class DisplayRibModalTMode : ThermalPhysicsDataDisplayMode
    {
        #region Constants and Fields

        public static readonly Guid ModeId = new Guid("E80C5239-8C40-473C-B766-DE13E9026148");
        public static readonly Guid ModeExclusiveTokenId = new Guid("3EB92925-5521-4155-A3E1-82775DD5782E");
        /// <summary>
        /// Matches DisplayRibEndNodeGasConcentrationMode.DisplayRibEndNodeModeId; changing one
        /// without the other would make the two modes enable different end node modes.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("F4817527-3139-4602-BBB9-9C95E3AEDE3C");

        #endregion

        #region Constructor

        public DisplayRibModalTMode()
        {
            // Enables the other mode on each activation; nothing here disables it on deactivation.
            this.OnActivation += delegate { SceneDisplayModeBase.Scene.EnableDisplayMode(DisplayRibEndNodeModeId); };
        }

        #endregion

        #region Properties

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Температура воздуха"
                    : "Air temperature";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение вычисленной температуры в выработках."
                    : "Display of the calculated temperature in ribs.";
            }
        }
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        public override bool IsForIndicator { get { return true; } }

        public string UnitOfMeasure { get { return IoC.UnitStr(AirTemperatureQuantity.IdValue); } }

        #endregion
    }
}
