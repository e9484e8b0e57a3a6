/*
 * Wraps one INode position for display and exposes commands that act on it: opening, importing and
 * printing its linked document, building a report, moving the scene to it, copying, deleting and
 * highlighting it. The read-only properties recompute their values from Position on every get, so
 * views see new data only after a change notification. After a document is opened or imported,
 * Refresh raises those notifications, and an import also re-queries the commands that depend on
 * DocumentId. Deleting a position asks for confirmation only when it has copies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    public class PositionVM : ViewModelBase
    {
        public readonly Guid PropertiesPanelId = new Guid("001a7ea3-bafe-4008-8a25-d4c0282cfc3a");
        private bool _isSelected;

        #region Constructors

        public PositionVM(INode position)
        {
            // Rejecting null here lets every property and command read Position without checking
            // it.
            if (position == null) throw new ArgumentNullException("position");

            Position = position;

            // Commands are built after Position is assigned because their predicates and actions
            // read it.
            InitializeCommands();
        }

        #endregion

        #region Properties

        public INode Position { get; private set; }

        #endregion

        #region Commands

        public RelayCommand OpenPositionDocumentCommand { get; private set; }
        public RelayCommand ImportPositionDocumentCommand { get; private set; }
        public RelayCommand ShowCurrentPositionCommand { get; private set; }
        public RelayCommand PrintDocumentCommand { get; private set; }
        public RelayCommand DownloadReportCommand { get; private set; }
        public RelayCommand DeletePositionCommand { get; private set; }
        public RelayCommand CopyPositionCommand { get; private set; }
        public RelayCommand HighlightPositionCommand { get; private set; }
        public RelayCommand UnhighlightPositionCommand { get; private set; }

        #endregion

        #region Public properties

        public string Name
        {
            get { return PositionProperties.FullName(Position); }
        }

        public string Description
        {
            get { return PositionProperties.Description(Position); }
        }

        public string UpdatedOn
        {
            get
            {
                // When no update time is stored, the property shows an empty string; otherwise it
                // shows the short date in the current culture.
                var time = Position.DocumentUpdateTime();
                if (time == null) return "";
                return time.Value.ToShortDateString();
            }
        }

        public Brush BorderBrush2
        {
            get
            {
                // Only Regular vent types get a visible border in the template's reference-line
                // colour; all other types get a transparent brush. Each get converts the colour's
                // string form into a new brush.
                if (PositionProperties.VentType(Position) == VentTypes.Regular)
                    return (Brush)(new BrushConverter().ConvertFrom(Position.Template.RefLinesColor.ToString()));
                return Brushes.Transparent;
            }
        }


        public Brush PositionBrushBorder
        {
            get
            {
                // Unlike BorderBrush2, this applies the reference-line colour whatever the vent
                // type.
                return (Brush)(new BrushConverter().ConvertFrom(Position.Template.RefLinesColor.ToString()));
            }
        }
       
        public Brush PositionBrushBackground
        {
            get
            {
                return (Brush)(new BrushConverter().ConvertFrom(PositionProperties.Background(Position).ToString()));
            }
        }


        public FontWeight FontWeight
        {
            get { return PositionProperties.VentType(Position) == VentTypes.Regular ? FontWeights.Bold : FontWeights.Normal; }
        }



        #endregion

        #region Private methods

        private void InitializeCommands()
        {
            // Open and Print are enabled only while a DocumentId is set. That value changes here
            // only on import, which is why ImportPositionDocument refreshes both commands.
            OpenPositionDocumentCommand = new RelayCommand(
                args => !string.IsNullOrEmpty(Position.DocumentId),
                args => OpenPositionDocument());

            ImportPositionDocumentCommand = new RelayCommand(args => ImportPositionDocument());

            ShowCurrentPositionCommand = new RelayCommand(param => ShowPosition());

            PrintDocumentCommand = new RelayCommand(
                param => !string.IsNullOrEmpty(Position.DocumentId),
                param => PrintDocument());

            // The raw command parameter is passed through to DownloadReport, which requires it to
            // be a bool.
            DownloadReportCommand = new RelayCommand(DownloadReport);

            HighlightPositionCommand = new RelayCommand(param => HighlightPosition());
            UnhighlightPositionCommand = new RelayCommand(param => UnhighlightPosition());

            DeletePositionCommand = new RelayCommand(param => DeletePosition());

            CopyPositionCommand = new RelayCommand(param => CopyPosition());
        }

        void OpenPositionDocument()
        {
            Position.OpenDocumentForEditing(() => Refresh());
        }

        void ImportPositionDocument()
        {
            var form = new DocumentSelectionForm { Owner = IoC.Shell.OwnerForDialogs };
            var result = form.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true proceeds. Cancelling or
            // closing the dialog leaves the position unchanged.
            if (result != null && (bool)result)
            {
                if (!string.IsNullOrEmpty(form.SelectedDocumentId))
                {
                    // The order matters: the new id and update time are stored first, so the
                    // refreshed can-execute checks and the UpdatedOn notification see the new
                    // values.
                    Position.DocumentId = form.SelectedDocumentId;
                    Position.SaveDocumentUpdateTime();
                    OpenPositionDocumentCommand.RefreshCanExecute();
                    PrintDocumentCommand.RefreshCanExecute();
                    Refresh();
                }
            }
        }
        void ShowPosition()
        {
            IoC.Scene.MoveToLocation(Position.Location);
        }

        bool CanLoadPositionDocuments()
        {
            return IoC.Shell.DataProvider.CanExportDocuments;
        }

        void DownloadReport(object param)
        {
            // Unboxing a null or non-bool parameter throws here.
            bool showPreview = (bool)param;

            EmergencyReportService.CreateReport(Position.EmergencyReportFileName, Position, showPreview);
        }

        void PrintDocument()
        {
            // Printing stops silently when the data provider cannot export documents or no
            // document is linked.
            if (!CanLoadPositionDocuments()) return;
            IDataProvider dp = IoC.Shell.DataProvider;
            if (string.IsNullOrEmpty(Position.DocumentId)) return;
            var tempFileName = dp.ExportDocument(Position.DocumentId, true);
            // The export can fail to produce a file, so the returned path must be non-empty and
            // must exist before it is sent to the printer.
            if (!string.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
            {
                PrintFile(tempFileName);
            }
        }

        private void CopyPosition()
        {
            // Ids are snapshotted before copying so the new copy can be found as the one whose id
            // was absent. For example, copies {A, B} before and {A, B, C} after give C. If no new
            // id appears, newCopy is null and is still passed on.
            var oldCopies = PositionProperties.Copies(Position).Select(item => item.Id).ToArray();
            (new CreatePositionCopyCommand()).Execute(Position);
            var newCopy = PositionProperties.Copies(Position).FirstOrDefault(item => !oldCopies.Contains(item.Id));
            IoC.Algorithm.ReplaceCurrentAlgorithm(new ChangeLocationNodeAlgorithm(newCopy));
        }

        private void DeletePosition()
        {
            if (!ConfirmDeletePosition(Position)) return;

            var command = new DeleteCommand(Position);
            command.Execute();
        }

        /// <summary>
        /// This method is static so it can be called for any node. It returns false for null and
        /// true without prompting when there are no copies. Otherwise it asks the user, in English
        /// or Russian, and only a Yes answer allows the deletion.
        /// </summary>
        public static bool ConfirmDeletePosition(INode position)
        {
            if (position == null) return false;
            if (PositionProperties.Copies(position).Count == 0) return true;
            var msg = IoC.LanguageIsEnglish
                          ? "Some of the selected hazards have copies on the schema, which will also be deleted. Proceed and delete these copies too?"
                          : "Среди выделенных объектов есть позиции, имеющие дубли. Однако вместе с самими позициями будут удалены и все их дубли, даже те которые не попали в текущее выделение. Продолжить?";
            return IoC.MessageBox.ShowAskMessage(msg, false) == MessageBoxResult.Yes;
        }

        void PrintFile(string fileName)
        {
            // With shell execution and the "print" verb, the program associated with the file type
            // prints the file in a hidden window. The process is started but not awaited.
            Process p = new Process();
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.FileName = fileName;
            p.StartInfo.Verb = "print";
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
        }

        #endregion

        #region Public methods

        public void Refresh()
        {
                // These names must match the property names exactly. The two PositionBrush
                // properties are not notified, so their bindings keep their old values.
                RaisePropertyChanged("FontWeight");
                RaisePropertyChanged("BorderBrush2");
                RaisePropertyChanged("Description");
                RaisePropertyChanged("Name");
                RaisePropertyChanged("UpdatedOn");
        }

        private void HighlightPosition()
        {
            // Highlighting is delegated to static helpers on RibPositionRelationVM, which receive
            // the node itself.
            RibPositionRelationVM.HighlightPosition(Position);
        }

        private void UnhighlightPosition()
        {
            RibPositionRelationVM.UnhighlightPosition(Position);
        }

        #endregion
    }
}
