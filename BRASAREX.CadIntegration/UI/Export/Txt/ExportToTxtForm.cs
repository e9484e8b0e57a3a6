/*
 * Dialog for text export options, with a view model that keeps an ExportStringDataBase matching
 * the selected export mode. Changing the mode replaces Data with a new object of the matching
 * type, gives it a tab separator, and carries the unit choices over from the old object. The form
 * reads Data from the view model when Export is clicked and then closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.CadIntegration;
using BRASAREX.CadIntegration.UI.Export.Data.Ventsim;
using BRASAREX.CadIntegration.UI.StringConversionBase;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.UI.Export.Txt
{
	/// <summary>
	/// Логика взаимодействия для ExportToTxtForm.xaml
	/// </summary>
	internal partial class ExportToTxtForm
	{
		public ExportStringDataBase Data { get; private set; }

		public ExportToTxtForm()
		{
			InitializeComponent();

			var vm = new ExportToTxtFormViewModel(this);
			DataContext = vm;
		}

		private void Export(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			// Data is taken from the view model only on Export, so cancelling leaves the form's
			// Data null.
			Data = ((ExportToTxtFormViewModel) DataContext).Data;
			Close();
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		/// <summary>
		/// Empties the sending text box on each previewed input. e.Handled is left unset, so the
		/// typed text is still processed afterwards.
		/// </summary>
		private void UIElement_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			((System.Windows.Controls.TextBox) sender).Text = null;
		}
	}

	/// <summary>
	/// Only Ventsim is offered as an export mode, and only Tab as a separator. Any other mode type
	/// is rejected with InvalidEnumArgumentException.
	/// </summary>
	public sealed class ExportToTxtFormViewModel : NotifyObject
	{
		private ExportStringDataBase _data;
		public ObservableCollection<StringConversionMode> ExportModes { get; } = new ObservableCollection<StringConversionMode>();

		public ObservableCollection<SeparatorInfo> Separators { get; } = new ObservableCollection<SeparatorInfo>
		{
			new SeparatorInfo("Tab")
		};

		public ExportStringDataBase Data
		{
			get { return _data; }
			private set { SetProperty(ref _data, value); }
		}

		public Window OwnerWindow { get; }

		public ExportToTxtFormViewModel(Window ownerWindow)
		{
			OwnerWindow = ownerWindow ?? throw new System.ArgumentNullException(nameof(ownerWindow));


			ExportCommand = new RelayCommand(Export);
			SelectUnitsCommand = new RelayCommand((args) =>
			{
					SelectUnits();
			}
			);
			ExportModes.Add(new VentsimStringConversionMode());
			// The separator is set before the mode. If its notification arrives while Data is
			// still null, it changes nothing, and the mode branch then creates Data with its
			// separator.
			SelectedSeparator = Separators.First();
			SelectedExportMode = ExportModes.First();
		}

		private void Export(object b)
		{
			// Only records the press; closing the window is done by the form's Export handler.
			IsExportPressed = true;
		}

		private StringConversionMode _selectedExportMode;
		public StringConversionMode SelectedExportMode
		{
			get { return _selectedExportMode; }
			set
			{
				SetProperty(ref _selectedExportMode, value);
			}
		}

		public ICommand SelectUnitsCommand { get; }

		public RelayCommand ExportCommand { get; }
		public bool IsExportPressed { get; private set; }

		private SeparatorInfo _selectedSeparator;
		public SeparatorInfo SelectedSeparator
		{
			get { return _selectedSeparator; }
			set { SetProperty(ref _selectedSeparator, value); }
		}

		public override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == nameof(SelectedSeparator))
			{
				if (Data != null)
				{
					if (SelectedExportMode is VentsimStringConversionMode)
					{
						Data.Separator = "\t";
					}
					else
					{
						throw new InvalidEnumArgumentException();
					}
				}
			}

			if (propertyName == nameof(SelectedExportMode))
			{
				// The old object is kept so its units can be copied into the replacement.
				var oldData = Data;
				if (SelectedExportMode is VentsimStringConversionMode)
				{
					Data = new ExportTxtDataVentsim();
				}
				else
				{
					throw new InvalidEnumArgumentException();
				}
				// The only separator entry, "Tab", is the tab character.
				Data.Separator = "\t";
				if (oldData != null)
				{
					// On the first mode selection there is no previous Data, so the new object
					// keeps its own default units.
					CopyUnits(Data, oldData);
				}
			}
		}

		/// <summary>
		/// Copies the six unit settings, so the user's choices survive a change of export mode.
		/// </summary>
		private static void CopyUnits(ExportStringDataBase data, ExportStringDataBase oldData)
		{
			data.CoordinatesUnit = oldData.CoordinatesUnit;
			data.RibLengthUnit = oldData.RibLengthUnit;
			data.RibPerimeterUnit = oldData.RibPerimeterUnit;
			data.RibQUnit = oldData.RibQUnit;
			data.RibResistanceUnit = oldData.RibResistanceUnit;
			data.RibCrossAreaUnit = oldData.RibCrossAreaUnit;
		}

		private void SelectUnits()
		{
			// The dialog edits the current Data object and is owned by the form, so it stays in
			// front of it while open.
			new StringUnits(Data) { Owner = OwnerWindow }.ShowDialog();
		}
	}
}
