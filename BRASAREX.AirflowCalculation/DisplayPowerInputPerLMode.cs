/*
 * Defines a costs-category indicator mode that shows the calculated power cost of ventilation per
 * unit airway length as a value. Unlike DisplayPowerInputPerLColorMode, it has no gradient members
 * and no activation handlers, and it sits under the rib indicators sub-category instead of ribs.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayPowerInputPerLMode : VentilationCostsDisplayMode
	{
		public override Guid Id
		{
			get { return ModeId; }
		}

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Энергозатраты на единицу длины";
                else
                    return "Power costs per unit length";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение энергозатрат на вентиляцию, приходящуюся на единицу длины выработок.";
                else
                    return "Displays the calculated power cost of ventilation per unit airway length.";
            }
        }

        public override string SubCategoryName
        {
            // Rib indicators, whereas the color variant of this quantity is listed under ribs.
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks this as an indicator, which separates it from the color variant, which
            // returns false.
            get { return true; }
        }

        #region Constants

		/// <summary>
		/// Its own id and exclusive token, both different from the color variant's values.
		/// </summary>
		public static readonly Guid ModeId = new Guid("25ef0247-da8e-4641-b644-de497b571eff");
		public static readonly Guid ModeExclusiveTokenId = new Guid("16e78c65-8220-4ce1-b65c-3383d856f29b");

		#endregion
	}
}
