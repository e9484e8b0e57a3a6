/*
 * Defines a costs-category display mode that paints airways by financial ventilation cost per unit
 * length, and also acts as a scene gradient mode. Activation adds the shared
 * VentCostPerLGradientPanel and deactivation removes it by its id, so the legend panel is shown
 * only while the mode is active. Unlike the power-input color mode, its gradient bounds are
 * returned straight from RibAirGradientOptions.Default without unit conversion. The unit string is
 * built from the currency name in AirOptions rather than from a unit quantity.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayVentCostPerLColorMode : VentilationCostsDisplayMode, ISceneGradientDisplayMode
    {
        public DisplayVentCostPerLColorMode()
        {
            // Both handlers refer to the same Default panel, and the removal relies on that
            // panel's Id matching the one that was added.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(VentCostPerLGradientPanel.Default);
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(VentCostPerLGradientPanel.Default.Id);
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
                    return "Распределение финзатрат на единицу длины";
                else
                    return "Financial cost per unit length distribution";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение финансовых затрат на проветривание на единицу длины в выработках путем закраски в соответствующие цвета.";
                else
                    return "Paints the airways in such colors " +
                        "that denote their calculated financial costs of ventilation per unit length.";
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
            // Returned as stored, with no IoC.UnitDisplayValue conversion, so the value is in the
            // same units as the options.
            get { return RibAirGradientOptions.Default.MaxVentCostPerL; }
        }

        public double? GradiantMinValue
        {
            get { return RibAirGradientOptions.Default.MinVentCostPerL; }
        }

        public int GradientColorSchema
        {
            // Read on each access, so option changes apply immediately.
            get { return RibAirGradientOptions.Default.VentCostPerLColorSchema; }
        }

        public double Priority
        {
            // The same fixed priority 1.0 as DisplayPowerInputPerLColorMode.
            get { return 1.0; }
        }

        public string UnitOfMeasure
        {
            get
            {
                var currency = AirOptions.Default.CurrencyName;
                var length = IoC.UnitStr(RibLengthQuantity.IdValue);
                // Inserts a per-year marker between currency and length: currency "C" and length
                // "m" give "C/y.m" in English and "C/г.m" otherwise.
                return currency + (IoC.LanguageIsEnglish ? "/y." : "/г.") + length;
            }
        }

        #endregion


        #region Constants

        public static readonly Guid ModeId = new Guid("bf111da6-ce78-40db-a8c1-12bea2c6de8a");
        /// <summary>
        /// Identical to the exclusive token of DisplayRibTypeColorMode and
        /// DisplayPowerInputPerLColorMode. All three coloring modes share this value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion
    }
}
