/*
 * Drives the CSV string import dialog. The user picks one of three conversion modes and a
 * separator, and the view model swaps in that mode's data object and import task, then runs the
 * task when the data reports it can import. Data objects and the task sit in static fields, so
 * each mode's settings are shared by every instance of the view model and reused when the mode is
 * picked again. Mode changes copy the separator and units, and separator changes copy the
 * separator, into every mode's data that already exists, keeping the modes in step.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;
using BRASAREX.CadIntegration.UI.StringConversionBase;

namespace BRASAREX.CadIntegration
{
    public sealed class ImportFromCsvFormViewModel : NotifyObject
    {
        /// <summary>
        /// Display strings carry padding spaces; comparisons and the value written to Data use the
        /// trimmed form, so " , " becomes ",".
        /// </summary>
        private static readonly SeparatorInfo FirstSeparator = new SeparatorInfo(" ; ");
        private static readonly SeparatorInfo LastSeparator = new SeparatorInfo(" , ");
        /// <summary>
        /// Static and replaced on each mode change; ImportAsync runs whichever task was set last.
        /// </summary>
        private static IImportCsvTask _importTask;

        private ImportStringDataBase _data;

        private static ImportCsvDataDefault _previousRallatecData;
        private static ImportCsvDataMicromine _previousMicromineData;
        private static ImportCsvDataVentsim _previousVentsimData;
        private StringConversionMode _selectedImportMode;
        private SeparatorInfo _selectedSeparator;

        public ObservableCollection<StringConversionMode> ImportModes { get; } = new ObservableCollection<StringConversionMode>();
        public ObservableCollection<SeparatorInfo> Separators { get; } = new ObservableCollection<SeparatorInfo>
        {
            FirstSeparator,
            LastSeparator
        };

        public ImportFromCsvFormViewModel(Window ownerWindow)
        {
            OwnerWindow = ownerWindow ?? throw new ArgumentNullException(nameof(ownerWindow));

            // Import is enabled only while the current data reports CanImport. RefreshCanExecute
            // runs on each mode change and each DataChanged event, so the button follows that
            // flag.
            ImportCommand = new RelayCommand(args => Data.CanImport,
                async args => await ImportAsync());
            SelectUnitsCommand = new RelayCommand(_ => SelectUnits());
            ImportModes.Add(new DefaultStringConversionMode());
            ImportModes.Add(new MicromineStringConversionMode());
            ImportModes.Add(new VentsimStringConversionMode());
            // Picks the comma entry before any data exists; while Data is null, OnPropertyChanged
            // skips copying the separator.
            UpdateSeparator();
            SelectedImportMode = ImportModes.First();
        }

        public ImportStringDataBase Data
        {
            get => _data;
            private set => SetProperty(ref _data, value, nameof(Data));
        }

        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(SelectedSeparator) && Data != null)
            {
                // The chosen separator is stored trimmed in Data, and SetSeparator then spreads it
                // from Data to the cached data of every mode.
                Data.Separator = SelectedSeparator.SeparatorString.Trim();
                SetSeparator(Data);
            }

            if (propertyName == nameof(SelectedImportMode))
            {
                // previousData becomes the new mode's data from an earlier selection (null on
                // first use), while oldData stays the data of the mode being left.
                ImportStringDataBase previousData = Data;
                ImportStringDataBase oldData = Data;

                if (Data != null)
                {
                    // Detaching here stops the mode being left from refreshing the command once it
                    // is no longer current.
                    Data.DataChanged -= FilePathChanged;
                }

                switch (SelectedImportMode)
                {
                    case DefaultStringConversionMode _:
                        previousData = _previousRallatecData;
                        _previousRallatecData = _previousRallatecData ?? new ImportCsvDataDefault();
                        Data = _previousRallatecData;
                        _importTask = new ImportFromCsvDefaultTask(_previousRallatecData);
                        break;
                    case MicromineStringConversionMode _:
                        previousData = _previousMicromineData;
                        _previousMicromineData = _previousMicromineData ?? new ImportCsvDataMicromine();
                        Data = _previousMicromineData;
                        _importTask = new ImportFromCsvMicromineTask(_previousMicromineData);
                        break;
                    case VentsimStringConversionMode _:
                        previousData = _previousVentsimData;
                        _previousVentsimData = _previousVentsimData ?? new ImportCsvDataVentsim();
                        Data = _previousVentsimData;
                        _importTask = new ImportFromCsvVentsimTask(_previousVentsimData);
                        break;
                    default:
                        throw new InvalidEnumArgumentException();
                }

                Data.DataChanged += FilePathChanged;

                // The separator comes from the new mode's earlier data if there is any, otherwise
                // from the mode being left. Example: leaving Default set to "," for Micromine
                // picked for the first time gives a null previousData, so "," from Default is kept
                // and copied to every mode.
                UpdateSeparator(previousData, oldData);
                // Units always come from the mode being left, even if the new mode has earlier
                // data. On the first selection oldData is null, so nothing is copied.
                if (oldData != null)
                {
                    SetUnits(oldData);
                }

                ImportCommand.RefreshCanExecute();
            }
        }

        private void FilePathChanged(object sender, EventArgs e)
        {
            ImportCommand.RefreshCanExecute();
        }

        private void UpdateSeparator(ImportStringDataBase previousData = null, ImportStringDataBase oldData = null)
        {
            // With both arguments null, as in the constructor, the comma entry is chosen;
            // otherwise any stored separator other than "," maps to the semicolon entry.
            ImportStringDataBase actualData = previousData ?? oldData;
            if (actualData == null)
            {
                SelectedSeparator = LastSeparator;
            }
            else
            {
                SelectedSeparator = actualData.Separator == LastSeparator.SeparatorString.Trim() ?
                    LastSeparator : FirstSeparator;
                SetSeparator(actualData);
            }
        }

        private void SetSeparator(ImportStringDataBase oldData)
        {
            CopySeparator(Data, oldData);
            CopySeparator(_previousRallatecData, oldData);
            CopySeparator(_previousMicromineData, oldData);
            CopySeparator(_previousVentsimData, oldData);
        }

        private static void CopySeparator(ImportStringDataBase data, ImportStringDataBase oldData)
        {
            if (data != null)
            {
                // oldData must be non-null; both callers pass either Data or a non-null data
                // object.
                data.Separator = oldData.Separator;
            }
        }

        private void SetUnits(ImportStringDataBase oldData)
        {
            CopyUnits(Data, oldData);
            CopyUnits(_previousRallatecData, oldData);
            CopyUnits(_previousMicromineData, oldData);
            CopyUnits(_previousVentsimData, oldData);
        }

        private static void CopyUnits(ImportStringDataBase data, ImportStringDataBase oldData)
        {
            // Modes not selected yet have no data and are skipped; when first selected, they
            // receive units from the mode being left.
            if (data == null)
            {
                return;
            }

            data.CoordinatesUnit = oldData.CoordinatesUnit;
            data.RibLengthUnit = oldData.RibLengthUnit;
            data.RibPerimeterUnit = oldData.RibPerimeterUnit;
            data.RibQUnit = oldData.RibQUnit;
            data.RibResistanceUnit = oldData.RibResistanceUnit;
            data.RibCrossAreaUnit = oldData.RibCrossAreaUnit;
            data.FanPressureUnit = oldData.FanPressureUnit;
            data.KFactorUnit = oldData.KFactorUnit;
        }

        private void SelectUnits()
        {
            StringUnits window = new StringUnits(Data) {Owner = OwnerWindow};
            // A false or null dialog result returns without spreading the units to the other
            // modes.
            if (window.ShowDialog() != true)
            {
                return;
            }

            SetUnits(Data);
        }

        private Task ImportAsync()
        {
            // CanImport is checked again at run time, and when it is false a completed task is
            // returned. Passing CancellationToken.None means this call gives no way to cancel the
            // import.
            return _data.CanImport ? _importTask.ProcessAsync(CancellationToken.None) : Task.CompletedTask;
        }

        public SeparatorInfo SelectedSeparator
        {
            get => _selectedSeparator;
            set => SetProperty(ref _selectedSeparator, value, nameof(SelectedSeparator));
        }

        public Window OwnerWindow { get; }

        public StringConversionMode SelectedImportMode
        {
            get => _selectedImportMode;
            set => SetProperty(ref _selectedImportMode, value, nameof(SelectedImportMode));
        }

        public ICommand SelectUnitsCommand { get; }
        public RelayCommand ImportCommand { get; }
    }
}
