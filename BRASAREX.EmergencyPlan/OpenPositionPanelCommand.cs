/*
 * Shows the shell's panel container and switches it to the position list panel. Its default
 * shortcut is P then L.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вызов панели позиций.
    /// </summary>
    internal class OpenPositionPanelCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("726a2723-4c9a-44c6-a111-5d6a2e5f302b");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Открытие панели со списком позиций"
            : "Open the list of hazards";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);

        public override void Execute(object args)
        {
            IShell shell = IoC.Shell;

            // The container is made visible first and then told which panel is current, so one
            // call both reveals the container and selects the list.
            shell.PanelContainerIsVisible = true;
            shell.PanelContainer.SetCurrentPanel(PositionListPanel.IdValue);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Yields one two-key shortcut whose ShellCommandId ties the keys to this command.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.P,
                SecondKey = Key.L
            };
        }
    }
}
