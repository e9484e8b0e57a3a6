using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.SchemaEditor
{
	/// <summary>Команда расчета затрат</summary>
	internal class CalculateEconomicCostsShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("d88c73d4-1b42-4847-8776-06689b526dcc");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? @"Calculate economic costs" : @"Расчет затрат";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(RibbonEconomicCostsTabText.TitleId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// ShowDialog blocks until the cost calculation form closes, so the base handling runs
			// only after the dialog is dismissed.
			new EconomicCostsForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;
	} // class CalculateEconomicCostsShellCommand

	/// <summary>Команда открытия справочника затрат на объекты</summary>
	internal class OpenEconomicCostsShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("d5fa60ee-c5c2-4959-9aa5-3bb942c8e35c");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? @"Open economic costs" : @"Открытие справочника затрат на объекты";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(RibbonEconomicCostsTabText.TitleId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// The templates form is modal and owned by the shell's dialog owner, which keeps it
			// above the main window; the base handling runs only after it closes.
			new EconomicCostsRibItemTemplatesForm() { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
			base.Execute(args);
		}
		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

	} // class OpenEconomicCostsShellCommand


}
