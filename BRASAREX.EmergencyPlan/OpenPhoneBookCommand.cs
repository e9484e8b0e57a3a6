/*
 * Opens the phone book form modally over the shell's dialog owner, then calls base.Execute after
 * it closes.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Forms.Phone_Book;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вызов формы телефонной книги.
    /// </summary>
    internal class OpenPhoneBookCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("72150baa-8b6c-42e3-b964-9f7f2990c95e");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Добавление новых контактов в телефонную книгу"
            : "Adding new contacts in phone book";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergenciesId);

        public override void Execute(object args)
        {
            // A new form instance is built on every run.
            var fireResistanceForm = new PhoneBookForm { Owner = IoC.Shell.OwnerForDialogs };
            fireResistanceForm.ShowDialog();

            base.Execute(args);
        }


        public override bool CanBeAutoRepeated => false;
    }
}
