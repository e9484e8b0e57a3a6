/*
 * Code-behind for the parallel projection control: once InitializeComponent has built the XAML
 * elements, it creates a ParallelProjectionUIVM and keeps it as the main grid's DataContext.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Windows.Markup;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// UI параллельной проекции.
    /// </summary>
    internal partial class ParallelProjectionUI : UserControl
    {
        public ParallelProjectionUI()
        {
            InitializeComponent();
            ViewModel = new ParallelProjectionUIVM();
        }

        internal ParallelProjectionUIVM ViewModel { get => _gMain.DataContext as ParallelProjectionUIVM; set => _gMain.DataContext = value; }
    }
}
