/*
 * Supplies the shared behaviour of shell commands: a default CanExecute, an empty shortcut list, a
 * CanExecuteChanged event and tracking of the last repeatable command. LastExecutedCommand is
 * static, so it is one slot shared by every command type. Derived commands call base.Execute after
 * their own work, and that call is what records them.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Базовый класс команды
	/// </summary>
	public abstract class ShellCommandBase : IShellCommand
	{
		#region #8 свойства

		/// <summary>
		///     Последняя выполненная команда, которую можно повторить
		/// </summary>
		public static IShellCommand LastExecutedCommand { get; private set; }

		/// <inheritdoc />
		public abstract Guid Id { get; }

		/// <inheritdoc />
		public abstract String DisplayName { get; }

		/// <inheritdoc />
		public abstract String CategoryName { get; }

		/// <inheritdoc />
		public virtual String Description => "";

		#endregion

		#region #9 #6 функции

		/// <inheritdoc />
		public virtual Boolean CanExecute(Object args)
		{
			return true;
		}

		/// <inheritdoc />
		public virtual void Execute(Object args)
		{
			// Only commands that return true from CanBeAutoRepeated are recorded, and a newer one
			// replaces the previous.
			if(CanBeAutoRepeated)
			{
				LastExecutedCommand = this;
			}
		}

		#endregion

		#region #6 #1 события

		/// <inheritdoc />
		public event EventHandler CanExecuteChanged;

		#endregion

		#region #6 функции

		/// <inheritdoc />
		public void RefreshCanExecute()
		{
			if(CanExecuteChanged != null)
			{
				CanExecuteChanged(this, EventArgs.Empty);
			}
		}

		/// <inheritdoc />
		public virtual IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield break;
		}

		#endregion

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public virtual Boolean CanBeAutoRepeated => false;

		#endregion
	}
}
