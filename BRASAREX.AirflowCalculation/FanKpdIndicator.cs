/*
 * Rib-item indicator for fan efficiency, listed with the ventilation output data and applicable
 * only to items whose template has the fan property enabled. It is displayed when its scene mode
 * is on or the item has this indicator attached, and FanProperties.CalculateFanEfficiency supplies
 * its value.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanKpdIndicator : RibItemQuantityIndicator
    {
		/// <summary>
		/// Used as Id and as the lookup key for the per-item attachment in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("87f8f52a-d4b4-4cfe-a6fd-84dea4250528");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return FanEfficiencyQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "КПД вентилятора";
				else
					return "Fan efficiency";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationOutputDataId); }
		}

		public override double GroupIndex
		{
			get { return 2; }
		}

		/// <summary>
		/// Order 6 places it after FanPressureIndicator (4) and FanPowerIndicator (5) within output
		/// group 2.
		/// </summary>
		public override double OrderIndex
		{
			get { return 6; }
		}

		public override string ShortDisplayName
		{
			get { return "F"; }
		}
        
		public override bool IsApplicable(IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

			return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty);
		}

		public override bool IsDisplayed(IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

			// The scene mode turns the value on for every fan; otherwise only fans with this
			// indicator attached show it.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayFanKpdMode.ModeId))
			{
				return true;
			}

            return ObjectWithIndicators.HasIndicator(ribItem, IdValue); 
		}

		public override object Value(IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

            return FanProperties.CalculateFanEfficiency(ribItem);
		}
	}
}
