/*
 * Panel view whose data context is the one shared ViewModePanelVM.Default instance.
 */
using System.Windows.Controls;

namespace BRASAREX
{

    public partial class ViewModePanel : UserControl
    {
        public ViewModePanel()
        {
            InitializeComponent();

            DataContext = ViewModePanelVM.Default;
        }
    }
}
