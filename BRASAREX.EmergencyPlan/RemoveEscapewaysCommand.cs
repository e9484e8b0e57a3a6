/*
 * Removes every escapeway of the selected position after a yes/no confirmation. One
 * RemoveEscapewayCommand per escapeway goes into a ContainerCommand, which is executed and then
 * registered as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RemoveEscapewaysCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("29461ef6-2ce9-4410-a911-11c840bad1a6");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Delete the hazard's escapeways" : "Удаление эвакуационных выходов у позиции";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

        public override void Execute(object args)
        {
            var position = RibbonPositionTabVM.SelectedPosition();
            if (position == null) return;

            var title = IoC.LanguageIsEnglish ? "Delete all escapeways?" : "Удалить все эвакуационные выходы у позиции?";
            // Any answer other than Yes ends the command with no changes and without base.Execute.
            if (IoC.MessageBox.ShowAskMessage(title, false) != MessageBoxResult.Yes) return;

            var container = new ContainerCommand();
            // ToArray fixes the list of escapeways before any removal runs. A position with no
            // escapeways still produces an empty container, which is executed and registered.
            foreach (var esc in PositionProperties.Escapeways(position).ToArray())
            {
                container.Add(new RemoveEscapewayCommand(esc));
            }

            container.Execute();
            container.Register();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Two-key sequence: E, then D.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.E, SecondKey = Key.D };
        }
    }
}
