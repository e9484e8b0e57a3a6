/*
 * Rib-item indicator that reports the pressure drop across a bulkhead as a value of the
 * air-pressure quantity. It applies only to items whose template has the bulkhead property
 * enabled. It is shown when its scene display mode is on or when the item carries this indicator's
 * id, and it takes its value from BulkheadProperties.TgdBulkheadAirPDelta.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Модельное падение давления перемычки
    /// </summary>
	class BulkheadDepressionDeltaIndicator : RibItemQuantityIndicator
	{
		/// <summary>
		/// This id is both the indicator's Id and the key that IsDisplayed passes to
		/// ObjectWithIndicators.HasIndicator.
		/// </summary>
		public readonly Guid IdValue = new Guid("2bdb7742-bab6-454c-9abe-4b5c7f031fc4");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirPressureQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Модельное падение давления";
				else
					return "Pressure drop";
			}
		}

		public override string GroupName
		{
            get { return IoC.Language.Text(CommonUITextModule.VentilationOutputDataId); }
		}

		/// <summary>
		/// Group 2 pairs with the output-data group name above; the input-data indicators in these
		/// files use group 1.
		/// </summary>
		public override double GroupIndex
		{
			get { return 2; }
		}

		public override double OrderIndex
		{
			get { return 2; }
		}

		public override string ShortDisplayName
		{
			get { return "dP"; }
		}
        
		public override bool IsApplicable(IRibItem ribItem)
		{
            if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty);
		}

		public override bool IsDisplayed(IRibItem ribItem)
		{
            if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

			// With the scene-wide mode on, every applicable item shows the value; otherwise only
			// items with this indicator attached show it.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayBulkheadDepressionDeltaMode.ModeId))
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

            return BulkheadProperties.TgdBulkheadAirPDelta(ribItem);
		}
	}
}
