/*
 * Rib indicator labelled α that shows the roughness coefficient in the ventilation input data
 * group. It sorts between order 2 and the tilt indicator at order 3.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibRoughnessCoefficientIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("03f353cd-88b8-499e-b3da-cc5d50818bd1");

		public override Guid Id => IdValue;

		public override Guid QuantityId => RibFrictionFactorQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Roughness coefficient" : "Коэффициент шероховатости";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

		public override double GroupIndex => 1.0;

		public override double OrderIndex => 2.55;

		public override string ShortDisplayName => "α";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			// The roughness coefficient display mode shows the indicator on every rib. Otherwise
			// it shows only on ribs that carry this indicator id.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibRoughnessCoefficientMode.ModeId))
			{
				return true;
			}
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			// Alpha is computed from the rib's resistance and rounded to two decimals, so 0.04567
			// displays as 0.05. A null rib throws ArgumentNullException.
			return Math.Round(RibProperties.CalculateRibAlpha(rib, RibProperties.CalculateR(rib)), 2);
		}
	}
}
