using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Основные параметры модели вентиляционной сети рудника
	/// </summary>
	internal class MainVentParamsExportTemplate: IAirflowDataExportTemplate
	{
		#region Implementation of IAirflowDataExportTemplate

		/// <summary>
		/// Название шаблона в интерфейсе.
		/// </summary>
		public string DisplayName
		{
			// The English and Russian captions are chosen per call, so the displayed name follows
			// the current language setting.
			get { return IoC.LanguageIsEnglish ? "Main ventilation parameters" : "Основные параметры модели вентиляционной сети рудника"; }
		}

		/// <summary>
		/// Значение, по которому сортируются шаблоны для отображения в окне выбора шаблона.
		/// </summary>
		public double OrderIndex
		{
			// Index 2 places this template after pressure distribution (1) and before the air
			// velocity check (3).
			get { return 2; }
		}

		/// <summary>
		/// Экспортируемые уставки
		/// </summary>
		public RibExportParams ExportedParameters
		{
			get
			{
				// The flags combine bitwise, so each one must be a distinct bit of RibExportParams
				// for the selection to hold.
				return RibExportParams.Name |
						RibExportParams.Length |
						RibExportParams.CrossSectionArea |
						RibExportParams.ModelQ |
						RibExportParams.FullModelDeltaP |
						RibExportParams.FullResistance |
						RibExportParams.Number;
			}
		}

		#endregion
	}
}
