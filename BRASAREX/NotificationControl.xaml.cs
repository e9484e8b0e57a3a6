/*
 * Builds the notification control and binds it to the shared NotificationControlVM.Default, so
 * every such control shows the same notification list.
 */
namespace BRASAREX
{
    using System.Windows;
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for NotificationControl.xaml
    /// </summary>
    internal partial class NotificationControl : UserControl
    {
        public NotificationControl()
        {
            InitializeComponent();
            DataContext = NotificationControlVM.Default;
        }
    }
}
