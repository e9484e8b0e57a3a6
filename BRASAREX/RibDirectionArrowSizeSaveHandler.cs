/*
 * Stores RibOptions' direction arrow size as invariant-culture text, so "2.5" reads back as 2.5 on
 * any locale.
 */
using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class RibDirectionArrowSizeSaveHandler : ISettingsHandler
	{
		#region ISettingsHandler Members
		public string SettingName
		{
			get { return "Schema.RibDirectionArrowSize"; }
		}

		public string SettingValue()
		{
			return RibOptions.Default.RibDirectionArrowSize.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}
			// Text that is not a number makes Double.Parse throw FormatException.
			RibOptions.Default.RibDirectionArrowSize = Double.Parse(settingValue, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
