/*
 * Exposes the two ribbon commands as ICommand properties for binding, each backed by a field that
 * is filled on first read.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
	internal class AirControlRibbonVM : ViewModelBase
	{
		private ApplyOptimalControlCommand _applyControlCommand;
	
		private EditAirControlParametersCommand _editAirControlParameters2Command;
		
		public System.Windows.Input.ICommand ApplyControl2Command
		{
			get
			{
				// The ?? assignment creates the command on first access; later reads return that
				// same instance.
				return this._applyControlCommand ?? (this._applyControlCommand = new ApplyOptimalControlCommand());
			}
		}
		
		public System.Windows.Input.ICommand EditAirControlParameters2Command
		{
			get
			{
				return this._editAirControlParameters2Command ?? (this._editAirControlParameters2Command = new EditAirControlParametersCommand());
			}
		}
	}
}
