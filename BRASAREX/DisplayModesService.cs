/*
 * Persists which UI-visible display modes of the scene are enabled as one option string and
 * reapplies that state later. Save writes "id;True#id;False" pairs; Restore splits them back and
 * enables or disables each mode by its Guid.
 */
using BRASAREX.WelmeRen.Common;

using Ninject;

using System;
using System.Linq;
using System.Text;

namespace BRASAREX
{
	internal class DisplayModesService
	{
		public static readonly DisplayModesService Default = new DisplayModesService();

		private DisplayModesService()
		{
		}

		public void Save()
		{
			var resultBuilder = new StringBuilder();
			foreach (var mode in IoC.Scene.DisplayModes.Where(m => m.IsUIVisible)) {
				if (resultBuilder.Length > 0) {
					resultBuilder.Append('#');
				}
				resultBuilder.Append(mode.Id);
				resultBuilder.Append(';');
				resultBuilder.Append(mode.IsEnabled);
			}

			var options = IoC.Default.TryGet<IOptions>();
			if (options != null) {
				options.SetOption("DisplayModesStoringService.SavedModes", resultBuilder.ToString());
			}
		}

		public void Restore()
		{
			var options = IoC.Default.TryGet<IOptions>();
			if (options == null) {
				return;
			}
			var modesString = options.LoadOption("DisplayModesStoringService.SavedModes");
			if (String.IsNullOrEmpty(modesString)) {
				return;
			}

			string[] splitted = modesString.Split('#');
			foreach (string modeInfo in splitted) {
				string[] valuePair = modeInfo.Split(';');
				// Fragments without both an id and a flag are skipped; a malformed Guid or flag
				// still makes Parse throw.
				if (valuePair.Length < 2) {
					continue;
				}
				Guid modeId = Guid.Parse(valuePair[0]);
				if (bool.Parse(valuePair[1])) {
					var mode = IoC.Scene.DisplayModes.FirstOrDefault(m => m.Id == modeId);
					// Enabling requires the mode to exist and to allow startup enabling, while
					// disabling below is applied without that check.
					if (mode != null && mode.CanBeEnabledOnStartup) {
						IoC.Scene.EnableDisplayMode(modeId);
					}
				} else {
					IoC.Scene.DisableDisplayMode(modeId);
				}
			}
		}
	}
}
