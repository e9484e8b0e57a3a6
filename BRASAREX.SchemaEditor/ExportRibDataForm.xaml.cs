/*
 * A single, lazily created WPF window lets the user choose which ribs and which parameters to
 * write to an .xlsx file. Export templates come from the IoC container, sorted by OrderIndex,
 * followed by one entry with no template. Picking a template ticks the parameter checkboxes from
 * its flags. Ticking boxes by hand selects the template whose flags match exactly, or else the
 * entry with no template. Each checkbox Tag holds a RibExportParams flag, and the checked ones are
 * OR-ed together for the export. Closing only hides the window and saves its size.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    internal partial class ExportRibDataForm : INotifyPropertyChanged
    {
        private static ExportRibDataForm _default;

        /// <summary>
        /// Created on first access and then reused, because WindowClosing cancels every close and
        /// hides the window instead.
        /// </summary>
        public static ExportRibDataForm Default => _default ?? (_default = new ExportRibDataForm());


        private ExportRibDataForm()
        {
            InitializeComponent();
            DataContext = this;
            // The label of the "all parameters" checkbox is taken from ExportAllDataTemplate's
            // DisplayName.
            _cbAllParameters.Content = new ExportAllDataTemplate().DisplayName;

            // Restores the saved window size through ErrorHandler.TryReadSettings before the
            // templates are loaded.
            ErrorHandler.TryReadSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;
                Width = settings.ExportRibDataFormWidth;
                Height = settings.ExportRibDataFormHeight;
            });

            PopulateExportTemplates();
        }

        private readonly List<ExportTemplateVM> _exportTemplates = new List<ExportTemplateVM>();

        private void PopulateExportTemplates()
        {
            _exportTemplates.Clear();
            _exportTemplates.AddRange(IoC.Default.GetAll<IDataExportTemplate>()
                                          .OrderBy(t => t.OrderIndex)
                                          .Select(t => new ExportTemplateVM(t)));
            // The entry with a null template stands for a hand-made selection. Because it is added
            // last, FirstOrDefault below selects it only when the container supplies no templates.
            _exportTemplates.Add(new ExportTemplateVM(null));
            SelectedExportTemplate = _exportTemplates.FirstOrDefault();
        }

        private ExportTemplateVM _selectedExportTemplate;


        public IEnumerable<ExportTemplateVM> ExportTemplates => _exportTemplates;

        public ExportTemplateVM SelectedExportTemplate
        {
            get => _selectedExportTemplate;
            set
            {
                // A null value is ignored, so the previous template stays selected.
                if (value is null)
                    return;

                // Returning on the same value avoids reapplying its flags and raising a redundant
                // change notification.
                if (_selectedExportTemplate == value)
                    return;

                _selectedExportTemplate = value;
                // The entry with no template leaves the checkboxes as they are.
                if (_selectedExportTemplate.Template != null)
                {
                    SetExportedParameters(_selectedExportTemplate.Template.ExportedParameters);
                }

                RaisePropertyChanged();
            }
        }

        //------------------------------------ Export -------------------------

        private void Export(object sender, RoutedEventArgs e)
        {
            bool englishLng = IoC.LanguageIsEnglish;
            string filesFilter = englishLng ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx";

            SaveFileDialog dlg = new SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".xlsx",
                Filter = filesFilter,
                FilterIndex = 0
            };

            if (dlg.ShowDialog() != true)
                return;

            var exportTask = new RibExportTask();

            // Index 0, 1 and 2 map to all, visible and selected ribs. Any other index, such as -1
            // when nothing is chosen, leaves ExportedRibs at RibExportTask's own default.
            switch (_cbExportedRibsCategory.SelectedIndex)
            {
                case 0:
                    exportTask.ExportedRibs = RibExportCategories.AllRibs;
                    break;
                case 1:
                    exportTask.ExportedRibs = RibExportCategories.VisibleRibsOnly;
                    break;
                case 2:
                    exportTask.ExportedRibs = RibExportCategories.SelectedRibsOnly;
                    break;
            }

            exportTask.ExportedParameters = FindExportedParameters();
            exportTask.Export(dlg.FileName);

            // This close is intercepted by WindowClosing, so the size is saved and the window is
            // hidden.
            Close();
        }

        private RibExportParams FindExportedParameters()
        {
            var exportedParams = RibExportParams.None;

            // Every list item must be a CheckBox whose Tag is a RibExportParams value. For
            // example, checked tags A and B yield A|B.
            foreach (System.Windows.Controls.CheckBox item in _lbParameters.Items)
            {
                if (item.IsChecked == true)
                    exportedParams |= (RibExportParams)item.Tag;
            }

            return exportedParams;
        }

        private void SetExportedParameters(RibExportParams exportedParams)
        {
            foreach (System.Windows.Controls.CheckBox item in _lbParameters.Items)
            {
                var value = (RibExportParams)item.Tag;
                // HasFlag is true only when all bits of value are present in exportedParams.
                item.IsChecked = exportedParams.HasFlag(value);
            }
        }

        private void OnSelectingExportParameter(object sender, RoutedEventArgs e)
        {
            UpdateExportAllFlag();
            UpdateSelectedExportTemplate();
        }

        private void UpdateExportAllFlag()
        {
            RibExportParams exportedParams = FindExportedParameters();

            // All flags set gives checked, none gives unchecked, and a mix gives null, the
            // indeterminate state.
            if (exportedParams == RibExportParams.All)
            {
                _cbAllParameters.IsChecked = true;
            }
            else if (exportedParams == RibExportParams.None)
            {
                _cbAllParameters.IsChecked = false;
            }
            else
            {
                _cbAllParameters.IsChecked = null;
            }
        }

        private void UpdateSelectedExportTemplate()
        {
            RibExportParams exportedParams = FindExportedParameters();

            foreach (ExportTemplateVM template in _exportTemplates)
            {
                if (template.Template != null)
                {
                    // Matching needs exact equality. For example, a template with A|B is not
                    // chosen when A|B|C is checked.
                    if (template.Template.ExportedParameters == exportedParams)
                    {
                        SelectedExportTemplate = template;
                        return;
                    }
                }
            }

            SelectedExportTemplate = _exportTemplates.FirstOrDefault(t => t.Template is null);
        }

        private void CbAllParametersChecked(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) state counts as unchecked here, so it clears every box.
            bool isChecked = _cbAllParameters.IsChecked == true;

            foreach (System.Windows.Controls.CheckBox item in _lbParameters.Items)
            {
                item.IsChecked = isChecked;
            }
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the window object alive so Default can show it again.
            e.Cancel = true;

            ErrorHandler.TrySaveSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;
                settings.ExportRibDataFormWidth = Width;
                settings.ExportRibDataFormHeight = Height;
                settings.Save();
            });

            Hide();
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies "SelectedExportTemplate" when this is called from that
            // setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
