/*
 * Asks for a target path and saves every rock heat model held by RockHeatModelService.Default into
 * that file. The filter text changes with the UI language, but the extension does not.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.Heat
{
	internal class SaveRockHeatModelsCommand : ShellCommandBase
	{
		#region Members

		public static readonly Guid IdValue = new Guid("ed69d108-e6ab-4498-bd3f-b81773bc5ea9");

		#endregion

		#region ShellCommandBase Members

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Save the rock heat models to a file" : "Сохранение моделей теплообмена с породой в файл";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override bool CanBeAutoRepeated => false;

		public override void Execute(object args)
		{
			string filter = IoC.LanguageIsEnglish ? "Rock heat models|*.rockmodels|All files|*.*" : "Модели теплораспределения|*.rockmodels|Все файлы|*.*";
			// DefaultExt is added when the user types a file name without an extension.
			var saveFileDialog = new SaveFileDialog { DefaultExt = "rockmodels", Filter = filter };
			if (saveFileDialog.ShowDialog() != true)
			{
				return;
			}

			RockHeatModelService.Default.SaveToFile(saveFileDialog.FileName);
			// Runs only after a successful save, because a cancelled dialog returns earlier.
			base.Execute(args);
		}
		#endregion
	}
}
