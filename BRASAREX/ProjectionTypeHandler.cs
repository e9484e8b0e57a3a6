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
				case ProjectionTypes.Parallel:
					return "0";
				case ProjectionTypes.Oblique:
					return "1";
				// Projection types other than Parallel and Oblique are stored as an empty string.
				default:
					return "";
			}
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}
			// An empty or unknown stored value falls back to Parallel. Only null keeps the current
			// projection.
			ProjectionTypes projectionType = ProjectionTypes.Parallel;
			switch (settingValue) {
				case "0":
					projectionType = ProjectionTypes.Parallel;
					break;
				case "1":
					projectionType = ProjectionTypes.Oblique;
					break;
			}
			GeolocationService.Default.ProjectionType = projectionType;
		}
	}
}
