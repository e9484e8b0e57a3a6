/*
 * Moves each selected rib item (IRibItem) forward along its airway, as the counterpart of the
 * backward move. One MoveRibItemForwardCommand per selected item goes into a ContainerCommand. The
 * container is executed, then registered, and then the base Execute runs. CanExecute and Execute
 * read the selection through the same OfType filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MoveRibItemForwardShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("27398440-e138-4395-a73c-e0ba73284744");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Move equipment forward alongside the airways" : "Перемещение объекта на выработке вперед"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            return SelectedRibItems.Any();
        }

        private IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>(); }
        }

        public override void Execute(object args)
        {
            // ToList evaluates the lazy filter once, so the count test and the loop share one
            // list. An empty list returns early.
            var selectedRibItems = SelectedRibItems.ToList();
            if (selectedRibItems.Count == 0) return;

            // Grouping the per-item commands lets the whole selection be executed and registered
            // as one command.
            var command = new ContainerCommand();
            foreach (var ribItem in selectedRibItems)
            {
                var localItem = ribItem;
                command.Add(new MoveRibItemForwardCommand(localItem));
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
