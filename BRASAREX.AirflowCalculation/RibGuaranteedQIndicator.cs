/*
 * Rib indicator labelled Qg that shows the guaranteed air quantity among the ventilation output
 * data. A null rib throws ArgumentNullException.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibGuaranteedQIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("b4901a73-f505-43af-a622-1ccf0fe4b45e");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirQQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Guaranteed air quantity" : "Гарантированный расход воздуха";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

		public override double GroupIndex => 2.0;

		public override double OrderIndex => 6.0;

		public override string ShortDisplayName => "Qg";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			// The guaranteed Q display mode shows the indicator on all ribs. Otherwise it shows
			// only on ribs that carry this indicator id.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibGuaranteedQMode.ModeId))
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
			// Only the magnitude is shown, so a guaranteed Q of -4 displays as 4. The guaranteed Q
			// color template keeps the direction by flipping the sign instead.
			return Math.Abs(RibProperties.GuaranteedQ(rib));
		}
	}
}
