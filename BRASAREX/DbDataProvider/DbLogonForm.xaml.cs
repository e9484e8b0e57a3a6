using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Asks for the database user and password and logs on through the DSN of the app settings.
    /// </summary>
    public partial class DbLogonForm : Window
    {
        public DbLogonForm()
        {
            InitializeComponent();

            var en = IoC.LanguageIsEnglish;
            Title = en ? "Database logon" : "Вход в базу данных";
            _lblUserName.Text = en ? "User name:" : "Пользователь:";
            _lblPassword.Text = en ? "Password:" : "Пароль:";
            _btnOk.Content = "OK";
            _btnCancel.Content = en ? "Cancel" : "Отмена";
            _tbUserName.Text = DataProvider.UserName ?? "";
            _tbUserName.Focus();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // A failed logon is shown by the error handler and the form stays open.
            if (ErrorHandler.TryExecuteDbAction(() => DataProvider.TryToLogin(_tbUserName.Text, _pbPassword.Password)))
            {
                DialogResult = true;
            }
        }
    }
}
