/*
 * Creates its own view model as DataContext and passes Refresh calls on to it.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public partial class ColorLegendControl
    {
        public ColorLegendControl()
        {
            InitializeComponent();
            ViewModel = new ColorLegendControlVM();
        }

        /// <summary>
        /// Reads DataContext back as the view model, so Refresh relies on DataContext still holding
        /// one.
        /// </summary>
        private ColorLegendControlVM ViewModel
        {
            get { return DataContext as ColorLegendControlVM; }
            set { DataContext = value; }
        }

        public void Refresh(IEnumerable<ColorIndication> colorIndications)
        {
            ViewModel.Refresh(colorIndications);
        }
    }
}
