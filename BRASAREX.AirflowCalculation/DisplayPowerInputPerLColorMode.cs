/*
 * Defines a costs-category display mode that paints airways by power cost per unit length, and
 * also acts as a scene gradient mode. Activation adds the shared PowerInputPerLGradientPanel to
 * the shell's panel container, and deactivation removes it by its id, so the legend panel is
 * present only while the mode is active. The gradient bounds and color schema are read from
 * RibAirGradientOptions.Default on every access. The bounds are passed through
 * IoC.UnitDisplayValue for the energy-input quantity before they are returned.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayPowerInputPerLColorMode : VentilationCostsDisplayMode, ISceneGradientDisplayMode
    {
        public DisplayPowerInputPerLColorMode()
        {
            // Both handlers use the same Default panel instance. The removal looks the panel up by
            // that instance's Id, so the add and remove must keep referring to the same panel.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(PowerInputPerLGradientPanel.Default);
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(PowerInputPerLGradientPanel.Default.Id);
        }

        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Распределение энергозатрат на единицу длины";
                else
                    return "Power cost per unit length distribution";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение энергозатрат на проветривание на единицу длины в выработках путем закраски в соответствующие цвета.";
                else
                    return "Paints the airways in such colors " +
                        "that denote their calculated power costs of ventilation per unit length.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            get { return false; }
        }

        #region ISceneGradientDisplayMode Members

        public double? GradiantMaxValue
        {
            get
            {
                // Converts the stored maximum into display units of the energy-input quantity,
                // with the third argument fixed to true, as in the minimum below.
                return IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, 
                    RibAirGradientOptions.Default.MaxPowerInputPerL, true);
            }
        }

        public double? GradiantMinValue
        {
            get
            {
                return IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, 
                    RibAirGradientOptions.Default.MinPowerInputPerL, true);
            }
        }

        public int GradientColorSchema
        {
            // Read on each access, so a schema change in the options is used without recreating
            // the mode.
            get { return RibAirGradientOptions.Default.PowerInputPerLColorSchema; }
        }

        public double Priority
        {
            // A fixed priority of 1.0, the same value DisplayVentCostPerLColorMode returns.
            get { return 1.0; }
        }

        public string UnitOfMeasure
        {
            get
            {
                var currency = IoC.UnitStr(RibEnergyInputQuantity.IdValue);
                var length = IoC.UnitStr(RibLengthQuantity.IdValue);
                // Joins the two unit strings with a slash: energy-input unit A and length unit B
                // give "A/B".
                return currency + "/" + length;
            }
        }

        #endregion


        #region Constants

        public static readonly Guid ModeId = new Guid("6ccaec3a-9809-4392-8e0f-b0c08b9c181b");
        /// <summary>
        /// This exclusive token value is identical to the tokens of DisplayRibTypeColorMode and
        /// DisplayVentCostPerLColorMode. Changing it separates this mode from those two.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion
    }
}
