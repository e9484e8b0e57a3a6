using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class ProjectionTypeHandler : ISettingsHandler
	{
		public const string ProjectionTypeSetting = "ProjectionType";

		public string SettingName
		{
			get { return ProjectionTypeSetting; }
		}

		public string SettingValue()
		{
			switch (GeolocationService.Default.ProjectionType) {
				case ProjectionTypes.Local:
					return "0";
				case ProjectionTypes.Shaft:
					return "1";
				// Projection types other than Local and Shaft are stored as an empty string.
				default:
					return "";
			}
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}
			// An empty or unknown stored value falls back to Local. Only null keeps the current
			// projection.
			ProjectionTypes projectionType = ProjectionTypes.Local;
			switch (settingValue) {
				case "0":
					projectionType = ProjectionTypes.Local;
					break;
				case "1":
					projectionType = ProjectionTypes.Shaft;
					break;
			}
			GeolocationService.Default.ProjectionType = projectionType;
		}
	}
}
