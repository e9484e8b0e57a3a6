/*
 * Round-trips LastSceneViewService's navigator viewport rectangle through the text
 * "left;top;width;height". The text is written with invariant culture, so the decimal point does
 * not depend on the user's locale. A missing viewport is stored as an empty string and restored as
 * null.
 */
using System;
using System.Globalization;
using System.Windows;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class LastSceneViewNavigatorViewport : ISettingsHandler
	{
		public string SettingName
		{
			get { return "LastSceneView.Viewport"; }
		}

		public string SettingValue()
		{
			// The current view is captured first so that the saved rectangle is not stale.
			LastSceneViewService.Default.SaveCurrentView();
			Rect? lastSceneView = LastSceneViewService.Default.LastNavigatorViewport;
			return lastSceneView.HasValue
				? String.Format("{0};{1};{2};{3}",
					lastSceneView.Value.Left.ToString(CultureInfo.InvariantCulture), lastSceneView.Value.Top.ToString(CultureInfo.InvariantCulture),
					lastSceneView.Value.Width.ToString(CultureInfo.InvariantCulture), lastSceneView.Value.Height.ToString(CultureInfo.InvariantCulture))
				: String.Empty;
		}

		public void LoadSetting(string settingValue)
		{
			if (!String.IsNullOrEmpty(settingValue)) {
				string[] coords = settingValue.Split(';');
				// Fewer than four parts leave the viewport unchanged; "10;20;300.5;200" becomes
				// Rect(10, 20, 300.5, 200), and a part that is not a number makes Double.Parse
				// throw.
				if (coords.Length >= 4) {
					double left = Double.Parse(coords[0], CultureInfo.InvariantCulture);
					double top = Double.Parse(coords[1], CultureInfo.InvariantCulture);
					double width = Double.Parse(coords[2], CultureInfo.InvariantCulture);
					double height = Double.Parse(coords[3], CultureInfo.InvariantCulture);

					LastSceneViewService.Default.LastNavigatorViewport = new Rect(left, top, width, height);
				}
			} else {
				LastSceneViewService.Default.LastNavigatorViewport = null;
			}
		}
	}
}
