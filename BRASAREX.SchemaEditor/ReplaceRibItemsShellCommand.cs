/*
 * Opens the dialog for changing the equipment type on workings, tied to the ReplaceRibItemsMode
 * display mode. The first call saves the scene's current algorithm, turns the mode on and shows a
 * new modal form. A later call, while the mode is still on, only shows that form again and puts
 * the saved algorithm back as current.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirRequirements.Common.Messages;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Замена модификации объекта на всех выбранных участках участков на другую
    /// </summary>
    internal class ReplaceRibItemsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("043ade2b-ca02-4cce-bdbf-f86b6fb49a10");
        public override Guid Id => IdValue;

        /// <summary>
        /// Both fields persist across calls on the same instance and are read only by the branch
        /// taken while the mode is already enabled.
        /// </summary>
        ReplaceRibItemsForm _form;
        IAlgorithm _algorithm;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Change equipment type"
            : "Смена типа у объектов на выработках";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            if (IoC.Scene.HasDisplayModeEnabled(ReplaceRibItemsMode.ModeId))
            {
                _form?.Show();
                if (_algorithm != null)
                {
                    IoC.Algorithm.Current = _algorithm;
                }
                // The repeat branch returns before base Execute, which runs only on the first
                // launch.
                return;
            }

            _algorithm = IoC.Algorithm.Current;
            IoC.Scene.EnableDisplayMode(ReplaceRibItemsMode.ModeId);
            _form = new ReplaceRibItemsForm {Owner = IoC.Shell.OwnerForDialogs};
            _form.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }

}
