using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Распределение депрессии по выработкам рудника
	/// </summary>
	internal class PressureDistributionExportTemplate: IAirflowDataExportTemplate
	{
		#region Implementation of IAirflowDataExportTemplate

		/// <summary>
		/// Название шаблона в интерфейсе.
		/// </summary>
		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Distribution of pressure drops" : "Распределение депрессии по выработкам рудника"; }
		}

		/// <summary>
		/// Значение, по которому сортируются шаблоны для отображения в окне выбора шаблона.
		/// </summary>
		public double OrderIndex
		{
			// Index 1 places this template right after the all-parameters template (0).
			get { return 1; }
		}

		/// <summary>
		/// Экспортируемые уставки
		/// </summary>
		public RibExportParams ExportedParameters
		{
			get
			{
				// Shares the first six flags with the main parameters template, but swaps Number
				// for model velocity and the alpha factor.
				return RibExportParams.Name |
						RibExportParams.Length |
						RibExportParams.CrossSectionArea |
						RibExportParams.ModelQ |
						RibExportParams.FullModelDeltaP |
						RibExportParams.FullResistance |
						RibExportParams.ModelAirVelocity |
						RibExportParams.AlphaFactor;
			}
		}

		#endregion
	}
}
