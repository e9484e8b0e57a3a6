/*
 * Backs the CSV export dialog. It offers four export modes and two separator choices, and keeps a
 * mode-specific ExportStringDataBase object in Data for the dialog to bind to. Choosing a mode
 * replaces Data with a new object of the matching type, which receives the current separator and
 * six unit settings from the previous object. The initial separator depends on the culture's
 * decimal mark. ExportCommand only raises IsExportPressed, so whoever shows the dialog reads that
 * flag and Data after it closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using BRASAREX.CadIntegration.UI.StringConversionBase;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    public sealed class ExportFromCsvFormViewModel : NotifyObject
    {
        public ExportStringDataBase Data
        {
            get => _data;
            private set => SetProperty(ref _data, value);
        }

        public Window OwnerWindow { get; }

        public StringConversionMode SelectedExportMode
        {
            get => _selectedExportMode;
            set => SetProperty(ref _selectedExportMode, value);
        }

        public ICommand SelectUnitsCommand { get; }

        public RelayCommand ExportCommand { get; }

        public ObservableCollection<StringConversionMode> ExportModes { get; } =
            new ObservableCollection<StringConversionMode>();

        public ObservableCollection<SeparatorInfo> Separators { get; } =
            new ObservableCollection<SeparatorInfo>
            {
                new SeparatorInfo(" ; "),
                new SeparatorInfo(" , "),
            };

        /// <summary>
        /// Set to true by ExportCommand and never reset in this class; it stays false if the
        /// command never runs.
        /// </summary>
        public bool IsExportPressed { get; private set; }

        public SeparatorInfo SelectedSeparator
        {
            get => _selectedSeparator;
            set
            {
                // The first entry is the semicolon choice, and it gets a comma label. Any other
                // choice, which here means the comma entry, gets a dot label. So the label shows
                // the decimal mark that goes with the chosen field separator.
                _separatorLabel = value == Separators.First() ? "," : ".";
                SetProperty(ref _selectedSeparator, value);
                OnPropertyChanged(nameof(SeparatorLabel));
            }
        }

        public string SeparatorLabel
        {
            get => "« " + _separatorLabel + " »";
            set => _separatorLabel = value;
        }

        public ExportFromCsvFormViewModel(Window ownerWindow)
        {
            OwnerWindow = ownerWindow ?? throw new ArgumentNullException(nameof(ownerWindow));
            ExportCommand = new RelayCommand(Export);
            SelectUnitsCommand = new RelayCommand(args => SelectUnits());
            ExportModes.Add(new DefaultStringConversionMode());
            ExportModes.Add(new MicromineStringConversionMode());
            ExportModes.Add(new VentsimStringConversionMode());
            ExportModes.Add(new GGISStringConversionMode());
            // A culture that writes decimals with a comma gets the semicolon separator, so numbers
            // and fields don't clash; any other culture gets the comma separator. This must run
            // before SelectedExportMode is set, because the mode branch of OnPropertyChanged reads
            // SelectedSeparator without a null check.
            SelectedSeparator = _numberDecimalSeparator == ','
                ? Separators.First()
                : Separators.Last();
            SeparatorLabel = SelectedSeparator == Separators.First() ? ","
                : ".";
            SelectedExportMode = ExportModes.First();
        }

        private void Export(object b)
        {
            IsExportPressed = true;
        }

        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // While Data is still null, as during construction, a separator change only updates
            // SelectedSeparator; it reaches Data when the first object is created in the mode
            // branch.
            if (propertyName == nameof(SelectedSeparator) && Data != null)
            {
                // The display strings are padded with spaces, so skipping one character and taking
                // one gives the bare separator; for example " , " becomes ",".
                Data.Separator =
                    new string(SelectedSeparator.SeparatorString.Skip(1).Take(1).ToArray());
            }
            else if (propertyName == nameof(SelectedExportMode))
            {
                var oldData = Data;
                switch (SelectedExportMode)
                {
                    case DefaultStringConversionMode _:
                        Data = new ExportStringDataDefault();
                        break;

                    case MicromineStringConversionMode _:
                        Data = new ExportStringDataMicromine();
                        break;

                    case VentsimStringConversionMode _:
                        Data = new ExportCsvDataVentsim();
                        break;

                    case GGISStringConversionMode _:
                        Data = new ExportStringDataGGIS();
                        break;

                    // Reached if ExportModes holds a mode type that this switch has no case for.
                    default:
                        throw new InvalidEnumArgumentException();
                }

                Data.Separator =
                    new string(SelectedSeparator.SeparatorString.Skip(1).Take(1).ToArray());
                if (oldData != null)
                {
                    CopyUnits(Data, oldData);
                }
            }
        }

        /// <summary>
        /// Copies six unit settings. FanPressureUnit and KFactorUnit are not copied, so the new
        /// object keeps its own initial values for those two.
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
            var ans = new StringUnits(Data) { Owner = OwnerWindow };
            ans.ShowDialog();
        }

        /// <summary>
        /// Read once when the type is initialized, so a later change of the thread culture does not
        /// affect view models created afterwards.
        /// </summary>
        private static readonly char _numberDecimalSeparator =
            Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.
                NumberDecimalSeparator);
        private ExportStringDataBase _data;
        private StringConversionMode _selectedExportMode;
        private SeparatorInfo _selectedSeparator;
        private string _separatorLabel;
    }
}
