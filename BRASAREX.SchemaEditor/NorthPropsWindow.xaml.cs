using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Окно для указания направления на север на схеме (угол в градусах).
    /// </summary>
    partial class NorthPropsWindow
    {
        /// <summary>
        /// Выбор поворота существующих выработок сохраняется до следующего открытия окна.
        /// </summary>
        static bool _rotateAirways = true;

        public NorthPropsWindow()
        {
            this.InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "North direction" : "Направление на север";
            _tbAngleLabel.Text = IoC.LanguageIsEnglish ? "Angle, degrees:" : "Угол, градусы:";
            _cbRotateAirways.Content = IoC.LanguageIsEnglish ? "Rotate existing airways" : "Поворачивать существующие выработки";
            _tbAngle.SelectedValue = System.Math.Round(IoC.Geolocation.GroundRotationAngle.FromRadiansToDegrees(), 2);
            _cbRotateAirways.IsChecked = _rotateAirways;
        }

        void Save(object sender, RoutedEventArgs e)
        {
            _rotateAirways = _cbRotateAirways.IsChecked == true;

            // Пустой или неверный угол закрывает окно без изменений.
            if (_tbAngle.SelectedValue.HasValue && _tbAngle.SelectedValueIsValid())
                new SetNorthCommand(_tbAngle.SelectedValue.Value.FromDegreesToRadians(), true) { TransformRibs = _rotateAirways }.Execute().Register();

            this.Close();
        }
    }
}
