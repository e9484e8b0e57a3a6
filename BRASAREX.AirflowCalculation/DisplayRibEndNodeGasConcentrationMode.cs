/*
 * Display mode that shows the calculated gas concentration at rib end nodes as an indicator, with
 * Russian or English texts chosen by the current language flag. Activating it also switches on the
 * scene display mode identified by DisplayRibEndNodeModeId, so the end nodes carrying the values
 * are shown.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode that shows gas concentration in rib end nodes.
    /// Enables the rib end node display mode automatically on activation.
    /// </summary>
    internal class DisplayRibEndNodeGasConcentrationMode : AirflowProperties.ThermalPhysicsDataDisplayMode
    {
        #region Constructor

        public DisplayRibEndNodeGasConcentrationMode()
        {
            // The handler is attached once per instance, so every activation enables the end node
            // mode again; nothing here turns that mode off.
            this.OnActivation += delegate { SceneDisplayModeBase.Scene.EnableDisplayMode(DisplayRibEndNodeModeId); };
        }

        #endregion

        #region Properties

        public static readonly Guid ModeId = new Guid("10892F29-86A5-486f-AB46-6F6F06F502D4");
        public static readonly Guid ModeExclusiveTokenId = new Guid("E5722473-A8CF-4d0e-9A18-346A0611BA53");
        /// <summary>
        /// Holds the same value as the field of the same name in DisplayRibModalTMode, so both
        /// modes enable the same end node mode.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("F4817527-3139-4602-BBB9-9C95E3AEDE3C");

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Концентрация газа"
                    : "Gas concentration";
            }
        }

        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение вычисленной концентрации газов."
                    : "Display of the calculated gas concentration.";
            }
        }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); } }

        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }

        public override bool IsForIndicator { get { return true; } }

        /// <summary>
        /// The unit text is looked up in the current unit system for the gas concentration quantity
        /// on each access.
        /// </summary>
        public string UnitOfMeasure { get { return IoC.UnitStr(GasConcentrationQuantity.IdValue); } }

        #endregion
    }
}
