/*
 * Colour display mode that paints airways by their guaranteed air quantity on a gradient scale.
 * Activation adds the shared GuaranteedQGradientPanel to the shell's panel container, and
 * deactivation removes it by that panel's id, so the scale panel is present only while the mode is
 * active. The gradient limits and colour scheme are read from RibAirGradientOptions.Default on
 * each access, and the limits are converted to display units, so changed options show up without
 * creating the mode again.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode for rib guaranteed air quantity display.
    /// </summary>
    internal class DisplayRibGuaranteedQColorMode : AirflowProperties.FanModelDataDisplayMode, ISceneGradientDisplayMode
    {
        #region Constants and Fields
        public static readonly Guid ModeId = new Guid("63605A64-B646-41BA-AFDE-BBE0D782F5A3");
        /// <summary>
        /// Same value as ModeExclusiveTokenId in DisplayRibsInvalidResistanceColorMode, so both
        /// colouring modes report the same exclusive token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117E56EE-D26F-4436-9CF5-45D852A12B87");

        #endregion

        #region Constructor

        public DisplayRibGuaranteedQColorMode()
        {
            // Add and remove are paired through the activation events and both use the single
            // Default panel, not one panel per mode object.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(GuaranteedQGradientPanel.Default);
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(GuaranteedQGradientPanel.Default.Id);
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
                    ? "Распределение гарантированных расходов"
                    : "Guaranteed quantities distribution";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение гарантированных расходов воздуха в выработках путем закраски в соответствующие цвета."
                    : "Paints the airways in such colors that denote the guaranteed air quantities inside.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// Returns false, while DisplayRibGuaranteedQMode, which shows the same quantity, returns
        /// true.
        /// </summary>
        public override bool IsForIndicator { get { return false; } }

        #endregion

        #region ISceneGradientDisplayMode

        /// <summary>
        /// Gets unit of measure from current unit system.
        /// </summary>
        public string UnitOfMeasure { get { return IoC.UnitStr(AirQQuantity.IdValue); } }

        /// <summary>
        /// Maximum value on the gradient color scale.
        /// </summary>
        public double? GradiantMaxValue { get { return IoC.UnitDisplayValue(AirQQuantity.IdValue, RibAirGradientOptions.Default.MaxGuaranteedQ, true); } }

        /// <summary>
        /// Minimum value on the gradient color scale.
        /// </summary>
        public double? GradiantMinValue { get { return IoC.UnitDisplayValue(AirQQuantity.IdValue, RibAirGradientOptions.Default.MinGuaranteedQ, true); } }

        /// <summary>
        /// Color schema for gradient color scale.
        /// </summary>
        public int GradientColorSchema { get { return RibAirGradientOptions.Default.GuaranteedQColorSchema; } }

        /// <summary>
        /// Priority.
        /// </summary>
        public double Priority { get { return 1.0; } }

        #endregion
    }
}
