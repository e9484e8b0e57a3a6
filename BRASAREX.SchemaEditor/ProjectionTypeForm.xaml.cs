using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Выбор типа проекции схемы (параллельная или косоугольная) и её параметров.
    /// </summary>
    partial class ProjectionTypeForm
    {
        public ProjectionTypeForm()
        {
            InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Projection type" : "Тип проекции";
            ViewModel = new ProjectionTypeFormVM();
            _rbParallel.IsChecked = !ViewModel.IsOblique;
        }

        public ProjectionTypeFormVM ViewModel { get => DataContext as ProjectionTypeFormVM; private set => DataContext = value; }

        /// <summary>
        /// Применяет параметры выбранной проекции и закрывает форму.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsOblique)
                _obliqueUI.ViewModel.Save();
            else
                _parallelUI.ViewModel.Save();
            DialogResult = true;
        }
    }
}
