// ReSharper disable once CheckNamespace

namespace BRASAREX.SchemaEditor
{
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ???? ???? "????????? ????? ????????? ?? ?????????"
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class SetRibItemNamesMenuItem :
        MenuItemBase
    {
        /// <inheritdoc />
        public override string Name => "SetRibItemNames";

        /// <inheritdoc />
        public override string ParentMenuName => "Service";

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Change Equipment Names" : "Задать названия объектов на выработках";

        /// <inheritdoc />
        public override double OrderIndex => 5;

        /// <inheritdoc />
        public override ImageSource Icon => null;

        /// <inheritdoc />
        public override void Execute()
        {
            // Opens the names dialog modally, owned by the shell's dialog owner; the lines after
            // it run only once the dialog has closed.
            new SettingRibItemNamesWindow { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();

            // Templates are refreshed before the scene, so the scene refresh can pick up names
            // changed in the dialog.
            IoC.RibItemTemplates.Refresh();

            // This runs whether the dialog was accepted or cancelled, because the result of
            // ShowDialog is ignored.
            IoC.Scene.Refresh();
        }
    }
}
