/*
 * Re-runs the command that ShellCommandBase last recorded as repeatable, bound by default to the
 * Return key. It is available only once some auto-repeatable command has completed, and it passes
 * null as the argument instead of the original one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Повторное выполнение последней выполненной команды
	/// </summary>
	public class RepeatLastShellCommand : ShellCommandBase
	{
		/// <summary>
		/// Мнемокод команды
		/// </summary>
		public static readonly Guid IdValue = new Guid("158720bc-95f9-45e5-8aaf-812737aaddf5");

		#region #9 свойства доступные только для чтения

		/// <inheritdoc />
		public override Guid Id => IdValue;

		#endregion

		#region #8 свойства

		/// <inheritdoc />
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		/// <inheritdoc />
		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Repeat the last edit command" : "Повторное выполнение последней команды редактирования схемы"; }
		}

		#endregion

		#region #6 функции

		/// <inheritdoc />
		public override bool CanExecute(object args)
		{
			return LastExecutedCommand != null;
		}

		#endregion

		#region #5 команды

		/// <inheritdoc />
		public override void Execute(object args)
		{
			var command = LastExecutedCommand;
			if (command == null)
			{
				return;
			}

			// The repeated command's own CanExecute still gates the run, so a command that has
			// become unavailable is skipped silently.
			if (!command.CanExecute(null))
			{
				return;
			}

			command.Execute(null);

			// CanBeAutoRepeated is false here, so this call does not overwrite
			// LastExecutedCommand; if it did, the next repeat would call this command again
			// instead of the edit command.
			base.Execute(args);
		}

		/// <inheritdoc />
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.Return};
		}

		#endregion

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public override bool CanBeAutoRepeated
		{
			get { return false; }
		}

		#endregion
	}
}
