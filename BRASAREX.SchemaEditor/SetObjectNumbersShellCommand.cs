/*
 * Runs automatic numbering for one kind of object, chosen in the shared SetObjectNumbersForm
 * dialog. After the dialog closes without cancellation, the selected object type picks the route.
 * Ribs, end nodes and measuring stations run their task classes with the form's category, that
 * type's own start number and the continue flag. Positions are handled by sending an
 * OrderPositionsMessage through the message mediator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.AirRequirements.Common.Messages;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Автоматическая нумерация объектов
    /// </summary>
    internal class SetObjectNumbersShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("28cf5d34-5bcf-4ba0-a07d-114261f2ee09");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Number the objects"
            : "Автонумерация объектов";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            // The form is one shared instance, and its owner is set again on each call before it
            // is shown modally.
            SetObjectNumbersForm.Default.Owner = IoC.Shell.OwnerForDialogs;
            SetObjectNumbersForm.Default.ShowDialog();
            // Cancellation is read from the form's own flag, not from the ShowDialog result.
            // Cancelling skips base Execute.
            if (SetObjectNumbersForm.Default.OperationIsCancelled)
            {
                return;
            }

            var form = SetObjectNumbersForm.Default;

            switch (form.ObjectType)
            {
                // Each branch passes its own start-number field, for example StartNumberAirways
                // for ribs and StartNumberNodes for end nodes.
                case VisualObjectTypes.Ribs:
                    {
                        var task = new SetRibNumbersTask()
                        {
                            Category = form.Category,
                            StartNumber = form.StartNumberAirways,
                            ContinueNumbering = form.ContinueNumbering
                        };
                        // The count returned by each task's Run is not used here.
                        task.Run();
                        break;
                    }
                case VisualObjectTypes.EndNodes:
                    {
                        var task = new SetRibEndNodeNumbersTask
                        {
                            Category = form.Category,
                            StartNumber = form.StartNumberNodes,
                            ContinueNumbering = form.ContinueNumbering
                        };
                        task.Run();
                        break;
                    }
                case VisualObjectTypes.Positions:
                    {
                        var message = new OrderPositionsMessage(form.Category, form.StartNumberPositions, form.ContinueNumbering);
                        IoC.MessageMediator.Send(message);
                        break;
                    }
                case VisualObjectTypes.MeasuringStations:
                    {
                        var task = new SetMeasuringStationNumbersTask
                        {
                            Category = form.Category,
                            StartNumber = form.StartNumberStations,
                            ContinueNumbering = form.ContinueNumbering
                        };
                        task.Run();
                        break;
                    }
                // Any other object type throws, so base Execute is not reached.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default chord is R followed by A.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.R,
                SecondKey = Key.A
            };
        }
    }
}
