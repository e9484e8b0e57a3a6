/*
 * Shell command that shows the About window modally and then calls the base Execute after the
 * window closes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class OpenAboutWindowCommand : ShellCommandBase
    {
        #region Класс состояния

        public static readonly Guid IdValue = new Guid("25a69a03-327d-4488-b734-0db11678cb61");

        public override Guid Id => IdValue;

        #endregion

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Открытие окна 'О программе'" : "Open the 'About RallaTec' window";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            PresentAboutWindow();
            base.Execute(args);
        }

        private static void PresentAboutWindow()
        {
            // Unlike the other dialog commands here, which use IoC.Shell.OwnerForDialogs, this
            // window takes MainWindow.Instance as its owner.
            var window = new AboutWindow
            {
                Owner = MainWindow.Instance
            };
            window.ShowDialog();
        }

        public override bool CanBeAutoRepeated => false;
    }
}
