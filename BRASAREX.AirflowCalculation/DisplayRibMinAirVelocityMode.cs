/*
 * Defines a fan input data indicator mode that shows the minimum allowed air velocity for each
 * airway. The name and description are localized by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibMinAirVelocityMode : FanInputDataCategoryDisplayMode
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
                    return "Мин. допустимая скорость воздуха";
                else
                    return "Min legal air velocity";
            }
        }

        public override string Description
        {
            get
            {
                // The English text ties the minimum to producing a turbulent stream, while the
                // Russian text only speaks of minimum permitted velocities.
                if (!IoC.LanguageIsEnglish)
                    return "Отображение минимальных допустимых скоростей воздуха в выработках.";
                else
                    return "Displays the minimum air velocities that can produce a turbulent stream.";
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
            // True marks an indicator, as for the other modes under rib indicators.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// Distinct from DisplayRibMaxAirVelocityMode's values, so the two velocity modes have
        /// separate ids and tokens.
        /// </summary>
        public static readonly Guid ModeId = new Guid("3bca7110-c59b-41ff-80ae-34756fcc05f3");
        public static readonly Guid ModeExclusiveTokenId = new Guid("e2fec50f-fa75-457b-b58a-9f4cc3ad36be");

        #endregion
    }
}
