/*
 * Reverses the direction of every selected object that implements IDirectedVisualObject. Execute
 * filters the scene selection and wraps one ChangeObjectDirectionCommand per matching object in a
 * ContainerCommand. It then executes and registers that container and calls the base Execute. The
 * default shortcut is Ctrl+R.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ChangeSelectedObjectsDirectionShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("4dcba0fc-4c58-42e4-965c-243321b55016");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Reverse the direction" : "Изменение направления выработки или объекта на выработке"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // The command is enabled for any non-empty selection, even one that holds no directed
            // objects.
            return IoC.Scene.SelectedObjects.Any();
        }

        public override void Execute(object args)
        {
            var containerCommand = new ContainerCommand();
            // ToList snapshots the selection before the loop. Objects that are not directed are
            // skipped silently, so a selection with none of them still executes and registers an
            // empty container.
            IoC.Scene.SelectedObjects.ToList() .ForEach(selectedObject =>
            {
                var directedObject = selectedObject as IDirectedVisualObject;
                if (directedObject != null)
                {
                    containerCommand.Add(new ChangeObjectDirectionCommand(directedObject));
                }
            });
            containerCommand.Execute();
            containerCommand.Register();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                FirstKey = Key.R,
                ShellCommandId = IdValue,
                HasControlModifier = true
            };
        }
    }
}
