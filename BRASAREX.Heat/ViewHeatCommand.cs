/*
 * Shell command that switches the heat view mode on and off through RibbonHeatTabVM.Default, with
 * F7 as its default shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class ViewHeatCommand : ShellCommandBase
	{
		#region Members

		public static readonly Guid IdValue = new Guid("17159434-9672-444e-8872-4ed076362ae7");

		#endregion

		#region ShellCommandBase Members

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Show the current heat model" : "Включение просмотра теплораспределения";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override bool CanBeAutoRepeated => false;

		public override void Execute(object args)
		{
			// The toggle runs in both directions only when ViewModeCanBeTurnedOn is true.
			// Otherwise the mode stays as it is, but base.Execute still runs.
			if (RibbonHeatTabVM.Default.ViewModeCanBeTurnedOn)
			{
				RibbonHeatTabVM.Default.ViewModeIsApplied = !RibbonHeatTabVM.Default.ViewModeIsApplied;
			}
			base.Execute(args);
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// F7 alone, with no second key.
			yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.F7 };
		}
		#endregion
	}
}
