/*
 * Shows how many parts the current heat model result splits a rib into at the current time, as
 * indicator "N". It implements IRibIndicator directly and is hidden from search. It is displayed
 * only while both the heat model view mode and the part count display mode are enabled, never per
 * rib. Value and ValueStr both go through the static PartCount, which reads the shared
 * HeatModelResults state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	class RibPartCountIndicator : IRibIndicator
	{
		public Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("6fd69792-d748-48e3-8721-159fc1f83759");
		public string DisplayName =>
			IoC.LanguageIsEnglish ? "Part count in the model" : "Число участков";
		public string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public double GroupIndex => 4;
		public double OrderIndex => 10;
		public string UnitOfMeasure => "";
		public string ShortDisplayName => "N";

		public bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId)
				&& HeatDisplayModeService.Default.DisplayModeIsEnabled(DisplayPartCountMode.ModeId)) return true;
			return false;
		}

		public bool IsSearchVisible => false;

		public static double? PartCount(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));

			HeatModel heatModel = HeatModelResults.CurrentHeatModel;
			double? time = HeatModelResults.CurrentTime;
			// A missing current model or time yields null. So does a rib absent from the model
			// data, checked below. ValueStr shows null as an empty string.
			if (heatModel == null || time == null) return null;

			IDictionary<Guid, RibModelDataList> data = heatModel.Data;
			if (!data.ContainsKey(rib.Id)) return null;
			RibModelData model = data[rib.Id].ForTime((double)time);

			// The part count is the longest of the three per-part series. For example, 12
			// temperatures, 12 gas concentrations and 0 humidity values give 12.
			return Math.Max(model.Temperature.Count, Math.Max(model.GasConcentration.Count, model.AbsoluteHumidity.Count));
		}

		public Object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return PartCount(rib);
		}

		public string ValueStr(IObjectWithCustomFields visualObject)
		{
			if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
			// Objects that are not ribs get an empty string rather than an exception.
			if (!(visualObject is IRib rib)) return "";

			object val = Value(rib);
			if (val == null) return "";

			// G12 prints whole counts without decimals, such as "12".
			return ((double)val).ToString("G12");
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
