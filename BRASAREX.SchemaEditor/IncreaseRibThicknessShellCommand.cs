/*
 * Increases the thickness of each selected airway (IRib). One EnlargeObjectCommand per rib is
 * placed in a ContainerCommand, which is executed and registered, and then the base Execute runs.
 * CanExecute and Execute share the SelectedRibs filter over the scene selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class IncreaseRibThicknessShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("3608d962-a272-47b8-9dec-73f402eb75af");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Increase the airway thickness" : "Увеличение ширины выработки"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // This returns true for any selection that holds at least one rib, whatever else is
            // selected.
            return SelectedRibs.Any();
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }

        public override void Execute(object args)
        {
            // The selection is copied once, and an empty copy returns early so no empty container
            // is registered.
            var selectedRibs = SelectedRibs.ToList();
            if (selectedRibs.Count == 0) return;

            var command = new ContainerCommand();
            foreach (var rib in selectedRibs)
            {
                var localRib = rib;
                command.Add(new EnlargeObjectCommand(localRib));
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
