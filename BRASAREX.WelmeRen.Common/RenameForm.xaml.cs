/*
 * Dialog that asks for a new name. The text box starts with the old name fully selected and
 * focused. OK is enabled only while the trimmed text is non-empty and, unless same names are
 * allowed, differs from the old name.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Ввод нового имени; ResultName - имя после подтверждения
	/// </summary>
	public partial class RenameForm : Window
	{
		private readonly string _initialName;

		public RenameForm(string name)
		{
			InitializeComponent();
			// A null name is treated as empty, so NameChanged never compares against null.
			_initialName = name ?? "";
			Title = IoC.Language.Text(RenameFormTextModule.TitleId);
			_tName.Text = IoC.Language.Text(RenameFormTextModule.NameId);
			_tbName.Text = _initialName;
			_tbName.SelectAll();
			_tbName.Focus();
		}

		/// <summary>
		/// Можно подтвердить имя, не изменив его
		/// </summary>
		public bool AllowTheSameResultName
		{
			get { return _allowTheSameResultName; }
			// NameChanged is called with null arguments to re-evaluate the OK button at once,
			// because the flag changes the enabling rule.
			set { _allowTheSameResultName = value; NameChanged(null, null); }
		}

		private bool _allowTheSameResultName;

		public string ResultName { get; private set; }

		private void NameChanged(object sender, TextChangedEventArgs e)
		{
			var name = _tbName.Text.Trim();
			// Example: with the old name "Pump", the text " Pump " trims to "Pump" and keeps OK
			// disabled unless same names are allowed.
			_btnOk.IsEnabled = name.Length > 0 && (AllowTheSameResultName || name != _initialName);
		}

		private void OkClick(object sender, RoutedEventArgs e)
		{
			// The trimmed text becomes the result, matching what enabled the OK button.
			ResultName = _tbName.Text.Trim();
			DialogResult = true;
		}
	}
}
