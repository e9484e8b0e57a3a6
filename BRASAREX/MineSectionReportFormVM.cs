/*
 * A view model for the report dialog. It lists the reports that apply to one mine section and
 * generates the selected one into a file the user picks. The selection is held in a static field,
 * so it carries over between dialog instances, and PopulateReports restores it by display name.
 * Changing the selection refreshes both commands' CanExecute. CreateReport runs in this order: an
 * optional sub-window, a save-file dialog, generation (optionally under a waiting form), a
 * file-existence check, and finally an offer to open the file.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using Ninject;

namespace BRASAREX
{
    #region MineSectionReportFormVM

    internal class MineSectionReportFormVM : ViewModelBase
    {
        #region SelectedReport

        /// <summary>
        /// Static, so every instance of this view model reads and writes the same selection.
        /// </summary>
        static MineSectionReportVM _selectedReport;

        public MineSectionReportVM SelectedReport
        {
            #region get

            get { return _selectedReport; }

            #endregion

            #region set

            set
            {
                // Returning early on the same value avoids raising PropertyChanged and refreshing
                // commands when nothing changed.
                if (_selectedReport == value)
                    return;

                _selectedReport = value;
                RaisePropertyChanged ("SelectedReport");

                // Create is enabled only while a report is selected, Configure while it can be configured.
                CreateReportCommand.RefreshCanExecute();
                ConfigureReportCommand.RefreshCanExecute();
            }

            #endregion
        }

        #endregion

        #region MineSectionReportFormVM ()

        public MineSectionReportFormVM (MineSection section)
        {
            Section = section;

            PopulateReports();
        }

        #endregion

        #region Section

        public MineSection Section { get; private set; }

        #endregion

        #region CreateReportCommand

        RelayCommand _createReportCommand;

        public RelayCommand CreateReportCommand
        {
            #region get

            get
            {
                // The command is created lazily on first access. It can execute only while a
                // report is selected.
                return _createReportCommand ?? (_createReportCommand = new RelayCommand
               (
                    args => SelectedReport != null,
                    args => CreateReport()
                ));
            }

            #endregion
        }

        #endregion

        #region ConfigureReportCommand

        RelayCommand _configureReportCommand;

        public RelayCommand ConfigureReportCommand
        {
            get
            {
                // This command needs both a selected report and that report's CanBeConfigured
                // flag.
                return _configureReportCommand ?? (_configureReportCommand = new RelayCommand
                (
                    args => SelectedReport != null && SelectedReport.Report.CanBeConfigured,
                    args => SelectedReport.Report.Configure()
                ));
            }
        }

        #endregion

        #region Reports

        readonly SmartCollection<MineSectionReportVM> _reports = new SmartCollection<MineSectionReportVM>();

        public ReadOnlyObservableCollection<MineSectionReportVM> Reports
        {
            #region get

            // Each get wraps the same _reports collection in a new read-only view, so later
            // changes to _reports show through every wrapper.
            get { return new ReadOnlyObservableCollection<MineSectionReportVM> (_reports); }

            #endregion
        }

        #endregion

        #region PopulateReports

        private void PopulateReports()
        {
            _reports.Clear();
            // Only reports for which IsApplicable returns true for this section are listed, sorted
            // by OrderIndex, and each is wrapped in a new view model.
            _reports.AddRange
            (
                from r in IoC.Default.GetAll<IMineSectionReport>()
                where r.IsApplicable (Section)
                orderby r.OrderIndex
                select new MineSectionReportVM (r)
            );

            if (_selectedReport != null)
            {
                // New wrapper objects are built on each population, so the match is made by report
                // display name. If the previous report is missing from the new list, the selection
                // becomes null.
                SelectedReport = _reports.FirstOrDefault (r => r.Report.DisplayName == _selectedReport.DisplayName);
            }

            if (SelectedReport == null)
            {
                // With no previous match, the first report is chosen. If the list is empty, the
                // selection stays null and both commands are disabled.
                SelectedReport = _reports.FirstOrDefault();
            }
        }

        #endregion

        #region CreateReport

        private void CreateReport()
        {
            if (SelectedReport == null)
                return;

            var filter = SelectedReport.Report.FileFilter;

            // For the reports with these two display names, a null result from ShowSubWindow
            // cancels creation before the save dialog opens.
            if ((SelectedReport.Report.DisplayName.Equals("Паспорт проветривания", StringComparison.InvariantCultureIgnoreCase) ||
                 SelectedReport.Report.DisplayName.Equals("Airing passports", StringComparison.InvariantCultureIgnoreCase)) &&
                SelectedReport.Report.ShowSubWindow() == null)
            {
                return;
            }

            // The report's own FileFilter limits the file types offered in the save dialog.
            var dlg = new SaveFileDialog { FilterIndex = 0, Filter = filter };

            if (dlg.ShowDialog() != true)
                return;

            var success = false;
            var reportWasCreated = false;

            // When the report asks for a waiting form, generation runs inside a
            // TimeConsumingProcess labeled in the current UI language.
            if (SelectedReport.Report.UseWaitingForm)
            {
                var releaser = new TimeConsumingProcess
                {
                    OperationName = IoC.LanguageIsEnglish ? "Generating report" : "Создание отчета"
                };
                releaser.ExecuteOnUIThread(() =>
                {
                    success = ErrorHandler.TryExecuteFileAction(() =>
                        reportWasCreated = SelectedReport.Report.Generate(dlg.FileName, Section));
                });
            }
            else
            {
                success = ErrorHandler.TryExecuteFileAction(() =>
                    reportWasCreated = SelectedReport.Report.Generate(dlg.FileName, Section));
            }

            // Creation stops unless the error handler reports success and Generate itself returned
            // true.
            if (!success || !reportWasCreated)
                return;

            if (!File.Exists(dlg.FileName))
                return;

            // With no message box service available, the user is not asked to open the file.
            if (IoC.MessageBox != null)
                {
                var message = IoC.LanguageIsEnglish ? "Open the generated file?" : "Открыть сгенерированный файл?";
                if (IoC.MessageBox.ShowAskMessage(message) == MessageBoxResult.Yes) {
                    // UseShellExecute set to true opens the file with the application the shell
                    // associates with its type.
                    Process.Start (new ProcessStartInfo (dlg.FileName) { UseShellExecute = true });
                }
            }
        }

        #endregion
    }

    #endregion
}
