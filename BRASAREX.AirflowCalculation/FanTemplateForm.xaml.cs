/*
 * Window for editing fan templates; each construction gets a fresh FanTemplateFormVM as its data
 * context.
 */
using System.Windows;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Редактор шаблонов вентиляторов.
    /// </summary>
    internal partial class FanTemplateForm : Window
    {
        public FanTemplateForm()
        {
            InitializeComponent();
            DataContext = new FanTemplateFormVM();
        }
    }
}
