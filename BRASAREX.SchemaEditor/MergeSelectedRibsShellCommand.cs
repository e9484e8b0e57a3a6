/*
 * Merges two selected airways (IRib) into one through a single MergeTwoRibsCommand. That command
 * is executed and registered before the base Execute runs. No ContainerCommand is used, because
 * only one command is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MergeSelectedRibsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("63bd809f-3691-48a7-b08f-17622fc0f388");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Merge two airways" : "Слияние выделенных выработок"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // At least two selected ribs are needed, and Count() walks the whole filtered
            // selection to check this.
            return SelectedRibs.Count() > 1;
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }

        public override void Execute(object args)
        {
            var selectedRibs = SelectedRibs.ToList();
            if (selectedRibs.Count() <2) return;

            // Only the first two ribs in selection order are merged, so with three selected the
            // third is ignored.
            var command = new MergeTwoRibsCommand(selectedRibs[0], selectedRibs[1]);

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
