/*
 * Shows the navigator's scale as a percentage in an editable box and writes typed values back. The
 * constructor subscribes to ScaleChanged so the text follows changes made elsewhere, then fills it
 * once at startup.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX
{
    internal partial class ScaleControl : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScaleControl()
        {
            InitializeComponent();

            IoC.Navigator.ScaleChanged += (o, e) =>
            {
                DisplayCurrentScale();
            };

            DisplayCurrentScale();
        }

        /// <summary>
        /// DisplayCurrentScale
        /// </summary>
        private void DisplayCurrentScale()
        {
            // P0 multiplies by 100 and rounds to a whole number, so a Scale of 1.25 displays as
            // 125 with the culture's percent sign.
            cbScale.Text = string.Format("{0:P0}", IoC.Navigator.Scale);
        }

        /// <summary>
        /// ChangeScale
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeScale(object sender, RoutedEventArgs e)
        {
            double value;
            // Text "150 %" becomes 150 and sets Scale to 1.5; unparseable text leaves Scale
            // unchanged.
            if (double.TryParse(cbScale.Text.Replace("%", "").Trim(), out value))
                IoC.Navigator.Scale = value / 100;
        }
    }
}
