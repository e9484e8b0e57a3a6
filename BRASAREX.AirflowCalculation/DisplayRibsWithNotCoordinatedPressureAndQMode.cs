/*
 * Defines a fan input data display mode under ribs that highlights airways whose survey airflow
 * runs toward higher pressure instead of lower. It is a highlight, not an indicator, and the name
 * and description are localized by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibsWithNotCoordinatedPressureAndQMode : FanInputDataCategoryDisplayMode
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
                    return "Неверные перепады давлений";
                else
                    return "Wrong measured pressure drops";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Подсветка тех выработок, у которых расход воздуха по данным воздушно-депрессионной съемки указан так, что воздух идет в сторону большего давления.";
                else
                    return "Highlights those airways that have airflow going not along a decrease in pressure, but along an increase in pressure.";
            }
        }

        public override string SubCategoryName
        {
            // Listed under ribs with the other highlight and color modes, not under rib
            // indicators.
            get { return IoC.Language.Text(CommonUITextModule.RibsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // False marks a highlight, so no per-airway value is displayed.
            get { return false; }
        }

        #region Constants

		/// <summary>
		/// Separate from the pressure-drop indicator's values, so both modes can be selected
		/// independently of each other's token.
		/// </summary>
		public static readonly Guid ModeId = new Guid("b2c5534a-c716-4696-9a0a-7dabdd1b4c41");
        public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

        #endregion
    }
}
