using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Перемещение схемы (всей, видимых или выделенных объектов) на заданные смещения по X и Y.
    /// </summary>
    public partial class MoveSchemaForm
    {
        public MoveSchemaForm()
        {
            this.InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Moving the schema" : "Перемещение схемы";
            _cbScope.SelectedIndex = 0;
            _tbDeltaX.SelectedValue = 0;
            _tbDeltaY.SelectedValue = 0;
        }

        /// <summary>
        /// Смещения в единицах координат, переведённые во внутренние (метры).
        /// </summary>
        public double DeltaX => Delta(_tbDeltaX);

        public double DeltaY => Delta(_tbDeltaY);

        public IEnumerable<IVisualObject> TargetObjects => RotateSchemaForm.ObjectsInScope(_cbScope);

        static double Delta(SmartNumericTextBox textBox)
        {
            if (!textBox.SelectedValue.HasValue || !textBox.SelectedValueIsValid())
                return 0;
            return IoC.UnitInternalValue(ElevationQuantity.IdValue, textBox.SelectedValue.Value).Value;
        }

        void OkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
