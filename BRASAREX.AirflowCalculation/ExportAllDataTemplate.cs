using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Все параметры
	/// </summary>
	internal class ExportAllDataTemplate: IAirflowDataExportTemplate
	{
		#region Implementation of IAirflowDataExportTemplate

		/// <summary>
		/// Название шаблона в интерфейсе.
		/// </summary>
		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "All parameters" : "Все параметры"; }
		}

		/// <summary>
		/// Значение, по которому сортируются шаблоны для отображения в окне выбора шаблона.
		/// </summary>
		public double OrderIndex
		{
			// Zero sorts this template first in the selection window, ahead of the templates with
			// order indexes 1 to 4.
			get { return 0; }
		}

		/// <summary>
		/// Экспортируемые уставки
		/// </summary>
		public RibExportParams ExportedParameters
		{
			// Exports every parameter flag at once, so new members of RibExportParams are included
			// here without editing this template.
			get { return RibExportParams.All; }
		}

		#endregion
	}
}
