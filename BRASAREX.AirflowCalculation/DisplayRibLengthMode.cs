/*
 * Defines a fan input data indicator mode that shows airway lengths. The name and description are
 * localized to Russian or English at each read.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibLengthMode : FanInputDataCategoryDisplayMode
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
                    return "Длины";
                else
                    return "Lengths";
            }
        }

        public override string Description
        {
            get
            {
                // The Russian text also says the length may be set by hand or calculated
                // automatically, which the shorter English text omits.
                if (!IoC.LanguageIsEnglish)
                    return "Отображение длины выработок, заданной вручную или рассчитанной автоматически.";
                else
                    return "Displays airway lengths.";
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
            // An indicator mode, like the other modes under rib indicators.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// The id and exclusive token are not shared with any other mode here.
        /// </summary>
        public static readonly Guid ModeId = new Guid("2e862a45-a56e-4b3e-bd4d-cdefc572e1c4");
        public static readonly Guid ModeExclusiveTokenId = new Guid("bfc8e742-5edb-46d0-830f-4b4e3e6d4209");

        #endregion
    }
}
