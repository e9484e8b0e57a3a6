/*
 * Dialog that asks for the real distance in metres between two chosen nodes, with captions in the
 * current language.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Ввод действительного расстояния между двумя указанными узлами, м.
    /// </summary>
    partial class GeolocationScaleForm
    {
        public GeolocationScaleForm()
        {
            this.InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Schema scale by two nodes" : "Масштаб схемы по двум узлам";
            _tbDistanceLabel.Text = IoC.LanguageIsEnglish ? "Real distance, m:" : "Действительное расстояние, м:";
        }

        public double DistanceInMeters
        {
            // An empty field reads as 0.
            get => _tbDistance.SelectedValue ?? 0;
            // Stored rounded to two decimals, so 12.3456 shows as 12.35.
            set => _tbDistance.SelectedValue = System.Math.Round(value, 2);
        }

        /// <summary>
        /// Закрывается только с положительным расстоянием.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            // An empty, invalid, zero or negative value keeps the dialog open.
            if (!_tbDistance.SelectedValue.HasValue || !_tbDistance.SelectedValueIsValid() || _tbDistance.SelectedValue.Value <= 0)
                return;
            this.DialogResult = true;
        }
    }
}
