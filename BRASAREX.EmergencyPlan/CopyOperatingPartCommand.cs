/*
 * Copies the operating part of the single selected position (its precautions, accident paths and
 * routes) into the application clipboard as a one-item list of OperatingPartPosition. CanExecute
 * enables the command only when exactly one position is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class CopyOperatingPartCommand : ShellCommandBase
    {
        private static readonly Guid IdValue = new Guid("25ad45aa-a21c-4e25-b481-0996664c7076");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Copying the operational part" : "Копирование оперативной части";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args)
        {
            var selection = RibbonPositionTabVM.SelectedPositions();
            if (selection == null) return false;
            // A null selection and a selection of two or more both disable the command.
            return selection.Count() == 1;
        }

        public override void Execute(object args)
        {
            var nodes = RibbonPositionTabVM.SelectedPositions()?.ToArray();
            // Execute does not rely on CanExecute having been checked, so it guards against an
            // empty selection itself; with several nodes only the first is copied.
            if (nodes != null && nodes.Any())
            {
                var first = nodes.First();
                var position = new OperatingPartPosition
                {
                    Precautions = first.GetPrecautions(),
                    AccidentPaths = PositionProperties.AccidentPaths(first),
                    Routes = first.GetRoutes()
                };
                IoC.Clipboard.Objects = new List<OperatingPartPosition> { position };
            }
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
