/*
 * Shows a modal dialog for choosing objects and an X/Y offset, then moves those objects by that
 * offset. The move is executed and registered as one command, and the ribbon's edit mode is then
 * switched on.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MoveSchemaShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("6be855bf-e5ae-40f5-b539-9bc2e0299199");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Move the schema"
            : "Перемещение схемы";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            IScene scene = IoC.Scene;

            MoveSchemaForm moveSchemaForm = new MoveSchemaForm()
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            // ShowDialog returns a nullable result; only an explicit true continues, so closing
            // the dialog any other way leaves the schema untouched.
            bool? dialogResult = moveSchemaForm.ShowDialog();

            if (dialogResult != true)
                return;

            MoveObjectsCommand moveSchemaCommand =
                new MoveObjectsCommand(moveSchemaForm.TargetObjects.ToList(), moveSchemaForm.DeltaX,
                    moveSchemaForm.DeltaY);
            // The move is applied before it is registered, so the registered command reflects a
            // change already made to the scene.
            moveSchemaCommand.Execute();
            moveSchemaCommand.Register();
            RibbonEditTabVM.Default.TurnEditModeOn();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
