/*
 * Rib-item indicator for fan pressure, listed with the ventilation output data and applicable only
 * to items whose template has the fan property enabled. It shows when its scene mode is on or the
 * item has this indicator attached, and its value comes from FanProperties.CalculateFanPressure.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanPressureIndicator : RibItemQuantityIndicator
    {
		/// <summary>
		/// Used as Id and as the lookup key for the per-item attachment in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("f0efcee5-af2a-4fd6-a2de-4e70dec1751b");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return FanPressureQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Напор вентилятора";
				else
					return "Fan pressure";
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
		/// Order 4 lists it first among the three fan indicators of output group 2, before power
		/// (5) and efficiency (6).
		/// </summary>
		public override double OrderIndex
		{
			get { return 4; }
		}

		public override string ShortDisplayName
		{
			get { return "H"; }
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
			if (IoC.Scene.HasDisplayModeEnabled(DisplayFanPressureMode.ModeId))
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

            return FanProperties.CalculateFanPressure(ribItem,true); 
		}
	}
}
