/*
 * Backs the compare dialog: it holds the path of the schema chosen through a file dialog and a
 * flag that swaps which grid rows show the current and the chosen schema. The path's private
 * setter raises change notices for the display text and the Compare button's enabled state, so the
 * view updates without calling anything else. The dialog form reads ComparedSchema and
 * IsOriginalSchema when the user confirms.
 */
using System.Windows.Input;
using Microsoft.Win32;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	public class CompareSchemesVM : ViewModelBase
	{
		private string _comparedSchema;
		private bool _isOriginalSchema;
		private readonly string SchemaNotSelected = IoC.LanguageIsEnglish? "Schema not found" : "Схема не выбрана";
		
		public CompareSchemesVM()
		{
			ComparedSchema = string.Empty;

			#region Commands

			SelectComparedSchemaCommand = new RelayCommand((_) => SelectComparedSchema());
			ChangeIsOriginalSchemaCommand = new RelayCommand((_) => ChangeIsOriginalSchema());
			#endregion
		}

		#region Compared schema

		public string ComparedSchema
		{
			get => _comparedSchema;
			// Only the two derived properties are notified; they are the ones the view shows, and
			// both are computed from this field.
			private set
			{ 
				_comparedSchema = value;
				RaisePropertyChanged(nameof(DisplayedComparedSchema));
				RaisePropertyChanged(nameof(EnabledCompare));
			}
		}

		public string DisplayedComparedSchema =>
			string.IsNullOrEmpty(ComparedSchema)
				? SchemaNotSelected
				: ComparedSchema;
		
		/// <summary>
		/// Empty or null means nothing has been chosen yet, so Compare stays disabled.
		/// </summary>
		public bool EnabledCompare => !string.IsNullOrEmpty(ComparedSchema);
		public ICommand SelectComparedSchemaCommand { get; }
		
		private void SelectComparedSchema()
		{
			string filter = IoC.LanguageIsEnglish ? "Schema files|*.brasarex|All files|*.*" : "Файлы схем|*.brasarex|Все файлы|*.*";
			OpenFileDialog ofd = new OpenFileDialog
			{
				Filter = filter,
				FilterIndex = 0,
				Multiselect = false,
				CheckFileExists = true,
				CheckPathExists = true,
				ReadOnlyChecked = true,
			};

			if (ofd.ShowDialog() != true)
			{
				// A cancelled dialog keeps any path chosen earlier instead of clearing it.
				return;
			}

			ComparedSchema = ofd.FileName;
		}

		#endregion

		#region IsOriginalSchema

		public bool IsOriginalSchema => _isOriginalSchema;

		/// <summary>
		/// The two rows always differ: with the flag false (the start state) the current schema is
		/// in row 0 and the chosen file in row 2, and toggling the flag swaps them.
		/// </summary>
		public int CurrentSchemaRow => _isOriginalSchema ? 2 : 0;
		public int NewSchemaRow => _isOriginalSchema ? 0 : 2;

		public ICommand ChangeIsOriginalSchemaCommand { get; }

		private void ChangeIsOriginalSchema()
		{
			_isOriginalSchema = !_isOriginalSchema;
			RaisePropertyChanged(nameof(CurrentSchemaRow));
			RaisePropertyChanged(nameof(NewSchemaRow));
		}

		#endregion
	}
}
