/*
 * Dialog for choosing which layers of a schema being added go into the current schema. The
 * constructor sets the captions by language and binds the layer list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Выбор слоев добавляемой схемы: отмеченные слои добавляются в текущую.
    /// </summary>
    public partial class AddSchemaLayers : Window
    {
        private readonly List<ImportedLayer> _allLayers;

        public AddSchemaLayers(IEnumerable<ImportedLayer> layers)
        {
            InitializeComponent();

            var en = IoC.LanguageIsEnglish;
            Title = en ? "Layers to add" : "Добавляемые слои";
            _btnOk.Content = "OK";
            _btnCancel.Content = en ? "Cancel" : "Отмена";
            _allLayers = layers.ToList();
            _layers.ItemsSource = _allLayers;
        }

        /// <summary>
        /// Built from the IsImported flags on every read, so read it after the dialog closes with
        /// OK.
        /// </summary>
        public List<ImportedLayer> ImportedLayers => _allLayers.Where(l => l.IsImported).ToList();

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
