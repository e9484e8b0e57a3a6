/*
 * Indicator that shows the airflow quantity of a rib item that acts as a fan, listed with the
 * ventilation input data. Every method throws ArgumentNullException when given a null item.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	public class FanAirFlowQIndicator : RibItemQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("62f882e6-3c4c-4b4b-86c0-e5b7aeb34809");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirQQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Air quantity at a fan" : "Расход воздуха на вентиляторе";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

		public override double GroupIndex => 1.0;

		public override double OrderIndex => 2.0;

		public override string ShortDisplayName => "Q";

		/// <summary>
		/// Only items whose template has the fan property enabled get this indicator; every other
		/// rib item is skipped.
		/// </summary>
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
			// While the bulkhead resistance display mode is on, every applicable fan shows Q
			// whatever its own setting. Otherwise Q shows only on items that carry this indicator
			// id.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayBulkheadResistanceMode.ModeId))
			{
				return true;
			}
			return ribItem.HasIndicator(IdValue);
		}

		public override object Value(IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}
			return FanProperties.FanQ(ribItem);
		}
	}
}
