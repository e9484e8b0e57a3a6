/*
 * Display mode that colors ribs by air temperature and supplies a gradient legend with its range,
 * color schema and unit. The range ends come from the shared default rib gradient options and are
 * converted into display units for the air temperature quantity. Changing those options therefore
 * changes the legend without touching this class. When the mode activates, the shared temperature
 * gradient panel is added to the shell's panel container, and when it deactivates, the panel is
 * removed by its id.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class DisplayRibModalTGradientMode : ThermalPhysicsDataDisplayMode, ISceneGradientDisplayMode
	{
		public static readonly Guid ModeId = new Guid("1f6af98e-1d36-463f-8e67-51e9e3fc1ebf");

		public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

		public override Guid Id => ModeId;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Air temperature distribution" : "Распределение температуры воздуха";

		public override string Description => IoC.LanguageIsEnglish ? "Paints the airways in such colors that denote the air temperature deltas inside." : "Отображение перепадов температуры воздуха в выработках путем закраски в соответствующие цвета.";

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;

		public double? GradiantMaxValue => IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, RibAirGradientOptions.Default.MaxAirT, true);

		public double? GradiantMinValue => IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, RibAirGradientOptions.Default.MinAirT, true);

		public int GradientColorSchema => RibAirGradientOptions.Default.AirTColorSchema;

		public double Priority => 1.0;

		public string UnitOfMeasure => IoC.UnitStr(AirTemperatureQuantity.IdValue);

		/// <summary>
		/// Both handlers refer to the single default panel instance, so the panel that is removed
		/// is the one that was added.
		/// </summary>
		public DisplayRibModalTGradientMode()
		{
			base.OnActivation += delegate
			{
				IoC.Shell.PanelContainer.AddPanel((IShellPanel)AirTGradientPanel.Default);
			};
			base.OnDeactivation += delegate
			{
				IoC.Shell.PanelContainer.RemovePanel(AirTGradientPanel.Default.Id);
			};
		}
	}
}
