/*
 * Opens the dialog for units of physical quantities. The selection is cleared first through a
 * ClearSelectionCommand that is executed and registered in one chain. After the dialog closes, the
 * UnitChangedEventId shell event is raised and the scene is refreshed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Задание единиц измерения для физических величин
    /// </summary>
    internal class SetUnitsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("97298d61-7dc4-49f4-a9f4-3091aaa71f59");

        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Set units of measurement"
            : "Задание единиц измерения у физических величин";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            new ClearSelectionCommand().Execute().Register();

            var settingUnitsForm = new SettingUnitsForm {Owner = IoC.Shell.OwnerForDialogs};
            settingUnitsForm.ShowDialog();

            // This runs whatever the dialog returned, because its result is not checked.
            IoC.Shell.RaiseShellEvent(UnitChangedEventId);
            IoC.Scene.Refresh();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
