/*
 * Toggles one scene display mode on or off each time it runs, using the mode's Id both as the
 * command Id and as the key passed to the scene. Captions, description and shortcuts are taken
 * from the wrapped ISceneDisplayMode. CanBeAutoRepeated is false, so running it never replaces the
 * command that RepeatLastShellCommand would repeat.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Включение/отключение режима отображения
	/// </summary>
	public class EnableSceneDisplayModeCommand : ShellCommandBase
	{
		/// <summary>
		///     Конструктор
		/// </summary>
		/// <param name="displayMode">Режим отображения</param>
		/// <exception cref="T:System.ArgumentNullException">
		///     <paramref name="displayMode"/> равно <see langword="null" />
		/// </exception>
		public EnableSceneDisplayModeCommand(ISceneDisplayMode displayMode)
		{
			if(displayMode == null)
			{
				throw new ArgumentNullException(nameof(displayMode));
			}

			DisplayMode = displayMode;
		}

		/// <summary>
		///     Режим отображения
		/// </summary>
		public ISceneDisplayMode DisplayMode { get; private set; }

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public override Guid Id => DisplayMode.Id;

		#endregion

		#region #8 свойства

		/// <inheritdoc />
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.DisplayId);

		/// <inheritdoc />
		public override string DisplayName
		{
			get
			{
				return String.Format(IoC.LanguageIsEnglish ? "Enable/disable '{0} -> {1}'" : "Включение/отключение '{0} -> {1}'", DisplayMode.SubCategoryName, DisplayMode.DisplayName);
			}
		}

		/// <inheritdoc />
		public override string Description => DisplayMode.Description;

		#endregion

		#region #5 команды

		/// <inheritdoc />
		public override void Execute(object args)
		{
			// The current state decides the action: an enabled mode is disabled and any other is
			// enabled, so two runs in a row return the scene to where it started.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayMode.Id))
			{
				IoC.Scene.DisableDisplayMode(DisplayMode.Id);
			}
			else
			{
				IoC.Scene.EnableDisplayMode(DisplayMode.Id);
			}

			base.Execute(args);
		}

		/// <inheritdoc />
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			return DisplayMode.DefaultShortcuts();
		}

		#endregion

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public override bool CanBeAutoRepeated => false;

		#endregion
	}
}
