/*
 * Defines a fan input data indicator mode that shows each airway's aerodynamic resistance. The
 * name and description are localized to Russian or English on every read.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibResistancesMode : FanInputDataCategoryDisplayMode
    {
        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Every language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Аэродинамические сопротивления";
                else
                    return "Resistances";
            }
        }

        public override string Description
        {
            get
            {
                // The Russian text specifies the full aerodynamic resistance of each airway, while
                // the English text does not say "full".
                if (!IoC.LanguageIsEnglish)
                    return "Отображение полного аэродинамического сопротивления для каждой выработки.";
                else
                    return "Displays the aerodynamic resistances of the airways.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks an indicator, as for the other rib-indicator modes.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// Neither value is shared with another mode here.
        /// </summary>
        public static readonly Guid ModeId = new Guid("b94500c6-99e6-43e6-b072-7f6f4ee4c07c");
        public static readonly Guid ModeExclusiveTokenId = new Guid("1c31f7f0-527c-4003-bd03-70423453322b");

        #endregion
    }
}
