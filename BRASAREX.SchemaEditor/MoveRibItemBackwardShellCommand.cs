/*
 * Moves each selected item on an airway (IRibItem) backward along it. Execute snapshots the
 * selected rib items and adds one MoveRibItemBackwardCommand per item to a ContainerCommand. It
 * executes and registers that container as one step, then calls the base Execute. The class
 * mirrors the forward command and does not override DefaultShortcuts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MoveRibItemBackwardShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("b9492c79-6f0e-48bb-a55a-caed5b0cef58");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Move equipment backward alongside the airways" : "Перемещение объекта на выработке назад"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // Any selected rib item enables the command. Other selected objects are not counted
            // here, and Execute ignores them too.
            return SelectedRibItems.Any();
        }

        private IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>(); }
        }

        public override void Execute(object args)
        {
            var selectedRibItems = SelectedRibItems.ToList();
            // If no rib items are in the snapshot, Execute returns before building or registering
            // anything.
            if (selectedRibItems.Count == 0) return;

            var command = new ContainerCommand();
            foreach (var ribItem in selectedRibItems)
            {
                var localItem = ribItem;
                command.Add(new MoveRibItemBackwardCommand(localItem));
            }
            command.Execute();
            command.Register();

            base.Execute(args);
        }
        
        public override bool CanBeAutoRepeated
        {
            get
            {
                return true;
            }
        }
    }
}
