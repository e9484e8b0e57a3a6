/*
 * Builds command captions that show the assigned keyboard shortcuts, for tooltips and menu items.
 * Each tooltip and menu item type records every instance it creates in a static list of weak
 * references. After the shortcuts change, the static update method rewrites the text of the
 * instances that are still alive, and the list does not keep any instance from being collected.
 * Shortcuts are looked up through the optional keyboard shortcut service; without it, no shortcuts
 * are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Подсказки и пункты меню команды с её сочетаниями клавиш; созданные обновляются после смены сочетаний
	/// </summary>
	internal static class ShortcutText
	{
		public static string Of(IShellCommand command)
		{
			// Without the service, or with no shortcuts, the caption is just the display name; two
			// shortcuts whose text is A and B give "Name (A B)".
			var shortcuts = IoC.Default.TryGet<IKeyboardShortcutService>()?.CommandShortcuts(command.Id) ?? Enumerable.Empty<KeyboardShortcut>();
			var text = string.Join(" ", shortcuts.Select(s => s.ToString()));
			return text.Length == 0 ? command.DisplayName : $"{command.DisplayName} ({text})";
		}
	}

	internal class ShortcutScreenTip : ToolTip
	{
		private static readonly List<WeakReference<ShortcutScreenTip>> Created = new List<WeakReference<ShortcutScreenTip>>();
		private readonly IShellCommand _command;

		public ShortcutScreenTip(IShellCommand command)
		{
			_command = command;
			Created.Add(new WeakReference<ShortcutScreenTip>(this));
			Content = ShortcutText.Of(command);
		}

		public static void UpdateAllCreatedScreenTips()
		{
			// A reference whose target has been collected yields null and is filtered out before
			// the content is rebuilt.
			foreach (var tip in Created.Select(r => r.TryGetTarget(out var t) ? t : null).Where(t => t != null))
				tip.Content = ShortcutText.Of(tip._command);
		}
	}

	internal class ShortcutToolTip : ToolTip
	{
		private static readonly List<WeakReference<ShortcutToolTip>> Created = new List<WeakReference<ShortcutToolTip>>();
		private readonly IShellCommand _command;

		public ShortcutToolTip(IShellCommand command)
		{
			_command = command;
			Created.Add(new WeakReference<ShortcutToolTip>(this));
			Content = ShortcutText.Of(command);
		}

		public static void UpdateAllCreatedScreenTips()
		{
			foreach (var tip in Created.Select(r => r.TryGetTarget(out var t) ? t : null).Where(t => t != null))
				tip.Content = ShortcutText.Of(tip._command);
		}
	}

	internal class ShortcutMenuItem : MenuItem
	{
		private static readonly List<WeakReference<ShortcutMenuItem>> Created = new List<WeakReference<ShortcutMenuItem>>();
		private readonly IShellCommand _command;

		public ShortcutMenuItem(IShellCommand command)
		{
			_command = command;
			Created.Add(new WeakReference<ShortcutMenuItem>(this));
			Header = command.DisplayName;
			// Menu items show the shortcuts separately in InputGestureText, joined with spaces
			// through each shortcut's ToString, while the header stays the plain display name.
			InputGestureText = string.Join(" ", IoC.Default.TryGet<IKeyboardShortcutService>()?.CommandShortcuts(command.Id) ?? Enumerable.Empty<KeyboardShortcut>());
			// The click handler runs the stored command with a null parameter.
			Click += (s, e) => _command.Execute(null);
		}

		public static void UpdateAllCreatedMenuItems()
		{
			foreach (var item in Created.Select(r => r.TryGetTarget(out var t) ? t : null).Where(t => t != null))
				item.InputGestureText = string.Join(" ", IoC.Default.TryGet<IKeyboardShortcutService>()?.CommandShortcuts(item._command.Id) ?? Enumerable.Empty<KeyboardShortcut>());
		}
	}
}
