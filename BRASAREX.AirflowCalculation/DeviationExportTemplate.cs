using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Расчет устойчивости проветривания рудника
	/// </summary>
	internal class DeviationExportTemplate: IAirflowDataExportTemplate
	{
		#region Implementation of IAirflowDataExportTemplate

		/// <summary>
		/// Название шаблона в интерфейсе.
		/// </summary>
		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Evaluation of airflow stability" : "Расчет устойчивости проветривания рудника"; }
		}

		/// <summary>
		/// Значение, по которому сортируются шаблоны для отображения в окне выбора шаблона.
		/// </summary>
		public double OrderIndex
		{
			// Index 4 is the highest of these templates, so this one is listed last.
			get { return 4; }
		}

		/// <summary>
		/// Экспортируемые уставки
		/// </summary>
		public RibExportParams ExportedParameters
		{
			get
			{
				// The model flow is exported next to its deviation and the guaranteed flow, so
				// stability can be judged row by row.
				return RibExportParams.Name |
						RibExportParams.ModelQ |
						RibExportParams.ModelQDeviation |
						RibExportParams.Number |
						RibExportParams.GuaranteedQ;
			}
		}

		#endregion
	}
}
