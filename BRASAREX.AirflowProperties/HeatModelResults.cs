/*
 * Keeps the current heat model and current time as named entries in the shared IoC.Scene store, so
 * every reader of these properties sees the same values.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public static class HeatModelResults
	{
		private const string HeatModelPropertyName = "HeatModelViewer.CurrentHeatModel";
		private const string CurrentTimePropertyName = "HeatModelViewer.CurrentTime";

		public static HeatModel CurrentHeatModel
		{
			get => IoC.Scene[HeatModelPropertyName] as HeatModel;
			set => IoC.Scene[HeatModelPropertyName] = value;
		}

		public static double? CurrentTime
		{
			// The as cast yields null when the entry is missing or holds something other than a
			// double.
			get => IoC.Scene[CurrentTimePropertyName] as double?;
			set => IoC.Scene[CurrentTimePropertyName] = value;
		}
	}
}
