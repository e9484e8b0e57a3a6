/*
 * Sets the navigator viewport so the scene is shown in full, bound by default to Ctrl+Shift+F. The
 * method is async void: the caller regains control at the first await, and the viewport changes
 * later on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Изменение масштаба схемы для отображения всей схемы целиком
	/// </summary>
	public class RestoreSceneViewCommand : ShellCommandBase
	{
		/// <summary>
		/// Мнемокод команды
		/// </summary>
		public static readonly Guid IdValue = new Guid("f8c30d88-b88e-4750-81a6-6efeab8efdc5");

		#region #9 свойства доступные только для чтения

		/// <inheritdoc />
		public override Guid Id => IdValue;

		#endregion

		#region #8 свойства

		/// <inheritdoc />
		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Show the whole schema" : "Отображение всей схемы целиком"; }
		}

		/// <inheritdoc />
		public override string CategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.ViewId); }
		}

		#endregion

		#region #5 команды

		/// <inheritdoc />
		public override async void Execute(object args)
		{
			// Yields to the dispatcher first, so work queued at higher priority runs before the
			// area is read.
			await Dispatcher.Yield();

			// Without a stored visible area the scene's content area is used; otherwise that area
			// is passed through ScaleToScreenSize.
			var area = IoC.Scene.VisibleArea == null ?
							IoC.Scene.ContentArea() :
							IoC.Scene.ScaleToScreenSize(IoC.Scene.VisibleArea.Value);

			IoC.Navigator.Viewport = area;

			base.Execute(args);
		}

		#endregion

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public override bool CanBeAutoRepeated
		{
			get { return false; }
		}

		#endregion

		#region #6 функции

		/// <inheritdoc />
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.F, HasControlModifier = true, HasShiftModifier = true};
		}

		#endregion
	}
}
