/*
 * Custom tooltip that starts hidden and, when shown, displays header, body and footer text,
 * collapsing any part whose text is null or empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Логика взаимодействия для Tooltip.xaml
    /// </summary>
    public partial class Tooltip : ToolTip
    {
        public Tooltip()
        {
            InitializeComponent();
            Visibility = Visibility.Hidden;
        }

        public void DisplayToolTip(string text, string header = "", string footer = "")
        {         
            tbHeader.Text = header;
            tbBody.Text = text;
            tbFooter.Text = footer;

            ConfigureForm();
        }

        public void HideToolTip()
        {
            Visibility = Visibility.Hidden;
        }

        private void ConfigureForm()
        {   
            // Toggling IsOpen off and then on reopens the popup even when it was already open.
            this.IsOpen = false;
            this.IsOpen = true;
                        
            Visibility = Visibility.Visible;

            // For example, DisplayToolTip("Saved") leaves header and footer empty, so only the
            // body block stays visible.
            tbHeader.Visibility = string.IsNullOrEmpty(tbHeader.Text) ? Visibility.Collapsed : Visibility.Visible;
            tbBody.Visibility = string.IsNullOrEmpty(tbBody.Text) ? Visibility.Collapsed : Visibility.Visible;
            tbFooter.Visibility = string.IsNullOrEmpty(tbFooter.Text) ? Visibility.Collapsed : Visibility.Visible;
        }        
    }    
}
