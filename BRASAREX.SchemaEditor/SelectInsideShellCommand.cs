/*
 * Lets the user pick a rib, then runs BrushSelectionCommand with that rib. Execute enables display
 * edit mode, creates SelectRibAlgorithm, subscribes to its FinishedOrCancelled event and makes it
 * the current algorithm. The selection change happens later, inside the handler.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Выделение выработок внутри контура.
    internal class SelectInsideShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("39867b85-57e1-4cd0-980a-f68054224795");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Select airways inside" : "Выделение выработок внутри";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(Object args)
        {
            var scene = IoC.Scene;
            scene.EnabledDisplayEditMode();

            var ribSelectionAlgorithm = new SelectRibAlgorithm();
            // The handler is attached before the algorithm becomes current, and the same handler
            // runs on both finish and cancel.
            ribSelectionAlgorithm.FinishedOrCancelled += (o, e) =>
            {
                IRib selectedRib = ribSelectionAlgorithm.SelectedRib;
                // A null SelectedRib ends the handler without creating or registering a command.
                if (selectedRib == null)
                    return;
                var cmd = new BrushSelectionCommand(selectedRib);
                cmd.Execute();
                cmd.Register();
            };
            IoC.Algorithm.Current = ribSelectionAlgorithm;
            // base.Execute runs right after the algorithm is set, before the user has picked a
            // rib.
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
