/*
 * Rib-item indicator that reports a bulkhead's aerodynamic resistance as an air-resistance
 * quantity, listed with the ventilation input data. It applies only to items whose template has
 * the bulkhead property enabled. It is shown when its display mode is on or the item carries its
 * id, and BulkheadProperties.CalculateBulkheadR supplies the value.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Аэродинамическое сопротивление перемычки
    /// </summary>
	class BulkheadResistanceIndicator : RibItemQuantityIndicator
	{
		/// <summary>
		/// This id serves as Id and as the per-item key checked in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("e3f13515-ed48-46dd-ba17-71e41f2c36fc");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirResistanceQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Аэродинамическое сопротивление";
				else
					return "Aerodynamic resistance";
			}
		}

		public override string GroupName
		{
            get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
		}

		/// <summary>
		/// Group 1 matches the input-data group name; order 1 lists it ahead of indicators with
		/// higher order values.
		/// </summary>
		public override double GroupIndex
		{
			get { return 1; }
		}

		public override double OrderIndex
		{
			get { return 1; }
		}

		public override string ShortDisplayName
		{
			get { return "R"; }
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

			// The scene mode shows the value on all bulkheads at once; without it, the per-item
			// attachment decides.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayBulkheadResistanceMode.ModeId))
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

            // The value is returned as calculated, without the Math.Abs that
            // RibResistanceIndicator applies to rib resistance.
            return BulkheadProperties.CalculateBulkheadR(ribItem);
		}
	}
}
