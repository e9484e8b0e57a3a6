using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Проверка по допустимым скоростям движения воздуха
	/// </summary>
	internal class MaxAirSpeedExportTemplate: IAirflowDataExportTemplate
	{
		#region Implementation of IAirflowDataExportTemplate

		/// <summary>
		/// Название шаблона в интерфейсе.
		/// </summary>
		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Verification of air velocity limits" : "Проверка по допустимым скоростям движения воздуха"; }
		}

		/// <summary>
		/// Значение, по которому сортируются шаблоны для отображения в окне выбора шаблона.
		/// </summary>
		public double OrderIndex
		{
			// Index 3 places this template between the main parameters (2) and the airflow
			// stability template (4).
			get { return 3; }
		}

		/// <summary>
		/// Экспортируемые уставки
		/// </summary>
		public RibExportParams ExportedParameters
		{
			get
			{
				// The model velocity is exported together with both the maximum and minimum
				// limits, so each row can be checked against its allowed range.
				return RibExportParams.Name |
						RibExportParams.CrossSectionArea |
						RibExportParams.ModelAirVelocity |
						RibExportParams.Number |
						RibExportParams.MaxAirVelocity |
						RibExportParams.MinAirVelocity;
			}
		}

		#endregion
	}
}
