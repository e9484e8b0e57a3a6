/*
 * Dialog window whose data context is a new SurfacePassportFormVM; Escape closes it with a false
 * dialog result and the create-report handler closes it with true.
 */
namespace BRASAREX
{
  using System.Windows;

  internal partial class SurfacePassportForm : Window
  {
    public SurfacePassportForm()
    {
      this.InitializeComponent();
      this.ViewModel = new SurfacePassportFormVM();
    }

    public SurfacePassportFormVM ViewModel
    {
      get
      {
        return DataContext as SurfacePassportFormVM;
      }
      set
      {
        DataContext = value;
      }
    }

    void WindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == System.Windows.Input.Key.Escape)
      {
        e.Handled = true;
        // Setting DialogResult also closes the window.
        this.DialogResult = false;
      }
    }

    void CreateReport(object sender, System.Windows.RoutedEventArgs e)
    {
      this.DialogResult = true;
    }
  }
}
