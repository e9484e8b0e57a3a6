using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	/// <summary>
	/// Вкладка "Отображение": сохранённые настройки отображения (хранятся в настройках программы)
	/// </summary>
	internal class RibbonDisplayTabVM : ViewModelBase
	{
		private static RibbonDisplayTabVM _default;
		public static RibbonDisplayTabVM Default
		{
			get { return _default ?? (_default = new RibbonDisplayTabVM()); }
		}

		private RibbonDisplayTabVM()
		{
			DisplaySettingsService.StoredToOptions.SettingsChanged += (o, e) => RaisePropertyChanged(nameof(Settings));
		}

		/// <summary>
		/// Настройки отображения и команда их применения
		/// </summary>
		internal class DisplaySettingsItem
		{
			public DisplaySettings DisplaySettings { get; set; }
			public string Title => DisplaySettings.Title;
			public ICommand ApplyCommand { get; set; }
		}

		/// <summary>
		/// Сохранение текущих настроек отображения (кнопка рядом с сохранёнными настройками)
		/// </summary>
		public SaveCurrentSettingsCommand SaveCurrentSettingsCommand { get; } = new SaveCurrentSettingsCommand();

		public List<DisplaySettingsItem> Settings => DisplaySettingsService.StoredToOptions.Settings
			.Select(s => new DisplaySettingsItem { DisplaySettings = s, ApplyCommand = new RelayCommand(_ => s.Apply()) }).ToList();

		public void AddDisplaySettings(DisplaySettings settings)
		{
			DisplaySettingsService.StoredToOptions.AddSettings(settings);
			RaisePropertyChanged(nameof(Settings));
		}
	}
}
