/*
 * Rib-item indicator for fan power, listed with the ventilation output data and applicable only to
 * items whose template has the fan property enabled. It shows when its scene mode is on or the
 * item has this indicator attached, and FanProperties.CalculateFanPower supplies its value.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanPowerIndicator : RibItemQuantityIndicator
    {
		/// <summary>
		/// Used as Id and as the lookup key for the per-item attachment in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("987fa2e0-39f5-4808-80fe-4b2b6a613a46");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return FanPowerQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Мощность вентилятора";
				else
					return "Fan power";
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
		/// Order 5 places it between FanPressureIndicator (4) and FanKpdIndicator (6) in output
		/// group 2.
		/// </summary>
		public override double OrderIndex
		{
			get { return 5; }
		}

		public override string ShortDisplayName
		{
			get { return "N"; }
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
			if (IoC.Scene.HasDisplayModeEnabled(DisplayFanPowerMode.ModeId))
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

            return FanProperties.CalculateFanPower(ribItem);
		}
	}
}
