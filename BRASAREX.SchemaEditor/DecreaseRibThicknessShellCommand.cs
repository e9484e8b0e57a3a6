/*
 * Decreases the thickness of each selected airway (IRib) by putting one ReduceObjectCommand per
 * rib into a ContainerCommand. That container is executed and registered before the base Execute
 * runs. The class does not override DefaultShortcuts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class DecreaseRibThicknessShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("63f8622e-5c37-4eda-b9af-6c5c180f5caf");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Decrease the airway thickness" : "Уменьшение ширины выработки"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            return SelectedRibs.Any();
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }

        public override void Execute(object args)
        {
            // ToList takes one snapshot of the selection. With no ribs selected, nothing is built,
            // executed or registered.
            var selectedRibs = SelectedRibs.ToList();
            if (selectedRibs.Count == 0) return;

            var command = new ContainerCommand();
            foreach (var rib in selectedRibs)
            {
                var localRib = rib;
                command.Add(new ReduceObjectCommand(localRib));
            }
            // Execute runs before Register, so the container is registered only after all of its
            // child commands have been executed.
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
