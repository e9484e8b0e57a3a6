using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Масштабирование схемы (всей, видимых или выделенных объектов) с заданным коэффициентом.
    /// </summary>
    public partial class ScaleSchemaForm
    {
        public ScaleSchemaForm()
        {
            this.InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Scaling the schema" : "Масштабирование схемы";
            _cbScope.SelectedIndex = 0;
            _tbScaleFactor.SelectedValue = 1;
        }

        public double ScaleFactor => _tbScaleFactor.SelectedValue.Value;

        public IEnumerable<IVisualObject> TargetObjects => RotateSchemaForm.ObjectsInScope(_cbScope);

        /// <summary>
        /// Закрывается только с положительным коэффициентом.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            if (!_tbScaleFactor.SelectedValue.HasValue || !_tbScaleFactor.SelectedValueIsValid() || _tbScaleFactor.SelectedValue.Value <= 0)
                return;
            this.DialogResult = true;
        }
    }
}
