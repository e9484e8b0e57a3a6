/*
 * Opens the position editor form modally. The command is enabled only when the scene has at least
 * one emergency position among its visible or invisible nodes. Its default shortcut is G pressed
 * twice.
 */
using BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вызов формы редактора.
    /// </summary>
    internal class OpenPositionRedactorCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("532039b4-c9df-4d5f-bbd6-6dd0d59d0462");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Открытие редактора позиций"
            : "Open position redactor";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args)
        {
            // Local predicate shared by both Any calls, so the visible and invisible checks use
            // one test.
            bool nodeIsEmergencyPosition(INode n) => n.IsEmergencyPosition();

            // Visible nodes are checked first; invisible nodes are scanned only when no visible
            // node qualifies. For example, a scene whose only emergency position is hidden still
            // enables the command.
            if (!IoC.Scene.VisibleNodes().Any(nodeIsEmergencyPosition)) return IoC.Scene.InvisibleNodes().Any(nodeIsEmergencyPosition);
            return true;
        }

        public override void Execute(object args)
        {
            // A fresh editor form is created for each run.
            var redactor = new PositionRedactorForm { Owner = IoC.Shell.OwnerForDialogs };
            redactor.ShowDialog();

            base.Execute(args);
        }

        /// <summary>
        /// FirstKey and SecondKey are both G, so the shortcut is G then G.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.G,
                SecondKey = Key.G
            };
        }


        public override bool CanBeAutoRepeated => false;
    }
}
