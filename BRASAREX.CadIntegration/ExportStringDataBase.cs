/*
 * Holds the export options shared by the CSV export formats: which rib and position columns to
 * write, the field separator, the file path text, and whether jumpers and traction sources are
 * included. Each option raises change notifications for binding. The eight position-property flags
 * are tied to the ConsiderPositionProperties master flag in both directions. Setting the master
 * sets all eight; turning any one on turns the master on; the master turns off only when the last
 * one is turned off. The constructor sets defaults that derived formats may override in their own
 * constructors.
 */
using System.Windows.Input;
using BRASAREX.CadIntegration.UI.StringConversionBase;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    public abstract class ExportStringDataBase : StringDataBase
    {
        /// <summary>
        /// Placeholder shown as ExportFilePath until a file is chosen, in the language chosen by
        /// IoC.LanguageIsEnglish. As an instance field initializer it runs before the constructor
        /// body, so it is already set when the constructor assigns ExportFilePath.
        /// </summary>
        protected readonly string FileNotSelected =
            IoC.LanguageIsEnglish ? "<File is not selected>" : "<Файл не выбран>";

        public bool HasRibLayer
        {
            get => _hasRibLayer;
            set => SetProperty(ref _hasRibLayer, value);
        }

        public bool HasRibType
        {
            get => _hasRibType;
            set => SetProperty(ref _hasRibType, value);
        }

        public bool HasAtmosphere
        {
            get => _hasAtmosphere;
            set => SetProperty(ref _hasAtmosphere, value);
        }

        public bool HasRibName
        {
            get => _hasRibName;
            set => SetProperty(ref _hasRibName, value);
        }

        public bool HasRibLength
        {
            get => _hasRibLength;
            set => SetProperty(ref _hasRibLength, value);
        }

        public bool HasRibCrossArea
        {
            get => _hasRibCrossArea;
            set => SetProperty(ref _hasRibCrossArea, value);
        }

        public bool HasRibPerimeter
        {
            get => _hasRibPerimeter;
            set => SetProperty(ref _hasRibPerimeter, value);
        }

        public bool HasRibResistance
        {
            get => _hasRibResistance;
            set => SetProperty(ref _hasRibResistance, value);
        }

        public bool HasRibQ
        {
            get => _hasRibQ;
            set => SetProperty(ref _hasRibQ, value);
        }

        /// <summary>
        /// Kept apart from the eight position-property flags, so ConsiderPositionProperties neither
        /// sets it nor reacts to it.
        /// </summary>
        public bool HasPositionId
        {
            get => _hasPositionId;
            set => SetProperty(ref _hasPositionId, value);
        }

        /// <summary>
        /// Called by each position-property setter after it stores its own flag. Turning a flag on
        /// always turns the master on, while turning one off clears the master only when none of
        /// the eight remains on. For example, with all eight on, clearing CoordX leaves the master
        /// on because seven remain, and clearing the eighth sets it to false. It writes the field
        /// directly because the ConsiderPositionProperties setter would overwrite all eight flags.
        /// </summary>
        private void SetConsiderPositionProperties(bool value)
        {
            if (value || !HasPositionColumns())
            {
                _considerPositionProperties = value;
                OnPropertyChanged(nameof(ConsiderPositionProperties));
            }
        }

        private bool HasPositionColumns()
        {
            return _hasPositionPropsId
                   || _hasPositionPropsCoordX
                   || _hasPositionPropsCoordY
                   || _hasPositionPropsCoordZ
                   || _hasPositionNumber
                   || _hasPositionName
                   || _hasPositionType
                   || _hasPositionBorderColor;
        }

        public bool ConsiderPositionProperties
        {
            get => _considerPositionProperties;
            // Writes the eight backing fields directly rather than through their setters, so
            // SetConsiderPositionProperties does not run once per flag. It then raises a
            // notification for each flag so bound check boxes refresh, and stores the master's own
            // value last.
            set
            {
                _hasPositionPropsId = value;
                _hasPositionPropsCoordX = value; 
                _hasPositionPropsCoordY = value;
                _hasPositionPropsCoordZ = value;
                _hasPositionNumber = value;
                _hasPositionName = value;
                _hasPositionType = value;
                _hasPositionBorderColor = value;
                OnPropertyChanged(nameof(HasPositionPropsId));
                OnPropertyChanged(nameof(HasPositionPropsCoordX));
                OnPropertyChanged(nameof(HasPositionPropsCoordY));
                OnPropertyChanged(nameof(HasPositionPropsCoordZ));
                OnPropertyChanged(nameof(HasPositionNumber));
                OnPropertyChanged(nameof(HasPositionName));
                OnPropertyChanged(nameof(HasPositionType));
                OnPropertyChanged(nameof(HasPositionBorderColor));
                SetProperty(ref _considerPositionProperties, value);
            }
        }

        public bool HasPositionPropsId
        {
            get => _hasPositionPropsId;
            set
            {
                SetProperty(ref _hasPositionPropsId, value);
                SetConsiderPositionProperties(value);
            }
        }

        public bool HasPositionPropsCoordX
        {
            get => _hasPositionPropsCoordX;
            set
            {
                SetProperty(ref _hasPositionPropsCoordX, value);
                SetConsiderPositionProperties(value);
            }
        }
        
        public bool HasPositionPropsCoordY
        {
            get => _hasPositionPropsCoordY;
            set
            {
                SetProperty(ref _hasPositionPropsCoordY, value);
                SetConsiderPositionProperties(value);
            }
        }
        
        public bool HasPositionPropsCoordZ
        {
            get => _hasPositionPropsCoordZ;
            set
            {
                SetProperty(ref _hasPositionPropsCoordZ, value);
                SetConsiderPositionProperties(value);
            }
        }

        public bool HasPositionNumber
        {
            get => _hasPositionNumber;
            set
            {
                SetProperty(ref _hasPositionNumber, value);
                SetConsiderPositionProperties(value);
            }
        }
        
        public bool HasPositionName
        {
            get => _hasPositionName;
            set
            {
                SetProperty(ref _hasPositionName, value);
                SetConsiderPositionProperties(value);
            }
        }

        public bool HasPositionType
        {
            get => _hasPositionType;
            set
            {
                SetProperty(ref _hasPositionType, value);
                SetConsiderPositionProperties(value);
            }
        }

        public bool HasPositionBorderColor
        {
            get => _hasPositionBorderColor;
            set
            {
                SetProperty(ref _hasPositionBorderColor, value);
                SetConsiderPositionProperties(value);
            }
        }

        /// <summary>
        /// A one-character field separator. The export view model overwrites it from its separator
        /// choice whenever the choice or the option object changes.
        /// </summary>
        public string Separator
        {
            get => _separator;
            set => SetProperty(ref _separator, value);
        }

        public string ExportFilePath
        {
            get => _exportFilePath;
            private set => SetProperty(ref _exportFilePath, value);
        }

        public bool ConsiderJumpers
        {
            get => _considerJumpers;
            set => SetProperty(ref _considerJumpers, value);
        }

        public bool ConsiderTractionSource
        {
            get => _considerTractionSource;
            set => SetProperty(ref _considerTractionSource, value);
        }

        public ICommand SelectExportFilePathCommand { get; }

        /// <summary>
        /// The property setters raise notifications, so derived overrides of OnPropertyChanged run
        /// during this constructor, before the derived constructor body has set up its own members.
        /// </summary>
        protected ExportStringDataBase()
        {
            Separator = ";";
            ExportFilePath = FileNotSelected;
            HasRibName = true;
            HasRibLength = true;
            HasRibCrossArea = true;
            HasRibPerimeter = true;
            HasRibResistance = true;
            HasRibLayer = true;
            HasRibType = true;
            HasRibQ = true;
            HasAtmosphere = true;
            // Position columns start switched off here; the default format switches them on in its
            // own constructor.
            HasPositionId = false;
            ConsiderPositionProperties = false;
            ConsiderJumpers = true;
            ConsiderTractionSource = true;
            SelectExportFilePathCommand = new RelayCommand(SelectExportFilePath);
        }

        private void SelectExportFilePath(object b)
        {
        }

        private bool _hasRibLayer;
        private bool _hasRibType;
        private bool _hasAtmosphere;
        private bool _hasRibName;
        private bool _hasRibLength;
        private bool _hasRibCrossArea;
        private bool _hasRibPerimeter;
        private bool _hasRibResistance;
        private bool _hasRibQ;
        private bool _hasPositionId;
        private bool _considerPositionProperties;
        private bool _hasPositionPropsId;
        private bool _hasPositionPropsCoordX;
        private bool _hasPositionPropsCoordY;
        private bool _hasPositionPropsCoordZ;
        private bool _hasPositionNumber;
        private bool _hasPositionName;
        private bool _hasPositionType;
        private bool _hasPositionBorderColor;
        private string _separator;
        private string _exportFilePath;
        private bool _considerJumpers;
        private bool _considerTractionSource;
    }
}
