/*
 * Code-behind for the oblique projection control: once InitializeComponent has built the XAML
 * elements, it creates the view model with the elevation checkbox and stores it as the main grid's
 * DataContext.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Windows.Markup;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// UI косоугольной проекции.
    /// </summary>
    internal partial class ObliqueProjectionUI : UserControl
    {
        public ObliqueProjectionUI()
        {
            InitializeComponent();
            ViewModel = new ObliqueProjectionUIVM(_cbLayerElevationDisplay);
        }

        public ObliqueProjectionUIVM ViewModel { get => _gMain.DataContext as ObliqueProjectionUIVM; set => _gMain.DataContext = value; }
    }
}
