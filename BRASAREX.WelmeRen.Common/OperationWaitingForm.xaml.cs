/*
 * Waiting dialog that shows an operation's name and an optional cancel button. Cancelling by
 * button or Escape sets OperationWasCancelled and closes the window, and the newest instance is
 * exposed through Default so another thread can poll that flag.
 */
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{    
    internal partial class OperationWaitingForm : Window
	{
		public static OperationWaitingForm Default { get; private set; }

        public OperationWaitingForm(string operationName)
		{
			if (operationName == null)
            {
				throw new System.ArgumentNullException(nameof(operationName));
            }

            Default = this;
			InitializeComponent();
			_tOperationName.Text = operationName;
		}

		public bool CancelButtonIsVisible
		{
			get
			{
				return _btCancel.Visibility == Visibility.Visible;
			}
			set
			{
				_btCancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		
		public bool OperationWasCancelled { get; private set; }

		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			// Clicks are ignored while the button is collapsed, so cancellation happens only when
			// it was allowed.
			if (!CancelButtonIsVisible)
            {
				return;
            }

			OperationWasCancelled = true;
			Close();
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape && CancelButtonIsVisible)
            {
				BtCancelClick(this, null);
            }
		}
	}
}
