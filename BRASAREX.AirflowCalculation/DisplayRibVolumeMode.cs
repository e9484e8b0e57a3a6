/*
 * Defines a fan input data indicator mode that shows the volume of each airway. The Russian or
 * English name and description are chosen at each read.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibVolumeMode : FanInputDataCategoryDisplayMode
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
                    return "Объемы";
                else
                    return "Volumes";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение объема выработок.";
                else
                    return "Displays the volumes of the airways";
            }
        }

        public override string SubCategoryName
        {
            // Listed under rib indicators.
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks this as an indicator, like the other volume-type and geometry modes.
            get { return true; }
        }

		#region Constants

		/// <summary>
		/// Not shared with any other mode here.
		/// </summary>
		public static readonly Guid ModeId = new Guid("3edd87c2-7023-473c-bee4-552d9060caf4");
		public static readonly Guid ModeExclusiveTokenId = new Guid("a30a7c5c-6ac3-4f61-b681-e94a3c2d1886");
		
		#endregion
    }
}
