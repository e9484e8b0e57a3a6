/*
 * Event arguments carrying a single settable flag, IsPanel, which the constructor sets.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;

	public class VentModeChangedEventArgs : System.EventArgs
	{
		public bool IsPanel {
			get;
			set;
		}

		public VentModeChangedEventArgs(bool isPanel)
		{
			IsPanel = isPanel;
		}
	}
}
