/*
 * Three display modes for measurement stations: measured air quantities, stations used in the
 * distribution calculation, and stations whose measured quantity differs from the calculated one
 * by more than the configured value. Each constructor subscribes a handler to OnActivation that
 * enables the display mode with the StationModeId GUID, so activating any of the three also turns
 * that mode on. The first mode is an indicator mode in the indicators subcategory. The other two
 * highlight rib items and carry the same exclusive token value.
 */
namespace BRASAREX.VentSurvey
{
	using System;
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	
	internal class DisplayStationQMode : FanInputDataCategoryDisplayMode
	{
		public static readonly Guid ModeId = new Guid("ed9b86c5-30a8-4603-9613-6501bd73ec73");
		public static readonly Guid ModeExclusiveTokenId = new Guid("1902f9ab-9f58-46ea-a9ea-63721d61cbe5");
		/// <summary>
		/// The same GUID is declared in all three classes, but the other two constructors read this
		/// field, not their own copies.
		/// </summary>
		public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");
		public override Guid Id { get { return ModeId; } }

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Air quantities at stations" : "Расходы воздуха на замерных станциях"; }
		}
		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
								 ? "Displays air quantities measured at stations."
								 : "Отображение фактических расходов воздуха в выработках по данным на замерных станциях.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public DisplayStationQMode()
		{
			// Subscribed once per instance in the constructor; the handler only enables the
			// station mode and never disables it.
			OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(StationModeId);
		}

		public override bool IsForIndicator { get { return true; } }
	}

	internal class DisplayStationsUsedInCalculationMode : FanInputDataCategoryDisplayMode
	{
		public static readonly Guid ModeId = new Guid("a64d3af9-0577-4348-8c55-07d13eb294f9");
		/// <summary>
		/// Same value as DisplayStationsWithWrongQMode.ModeExclusiveTokenId.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("9515cd5f-0b6f-408a-a26b-823a38c3a163");
		/// <summary>
		/// Equal to DisplayStationQMode.StationModeId and not read by this class, whose constructor
		/// uses that field instead.
		/// </summary>
		public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");
		public override Guid Id { get { return ModeId; } }

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Stations used in calculation" : "Замерные станции, участвующие в расчете"; }
		}
		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
								 ? "Highlights those stations that are used for the distribution of air quantities."
								 : "Подсветка тех замерных станций, которые используются в алгоритме распределения расходов.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public DisplayStationsUsedInCalculationMode()
		{
			OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(DisplayStationQMode.StationModeId);
		}

		/// <summary>
		/// False here and in DisplayStationsWithWrongQMode, unlike DisplayStationQMode, which is an
		/// indicator mode.
		/// </summary>
		public override bool IsForIndicator { get { return false; } }
	}
	internal class DisplayStationsWithWrongQMode : FanInputDataCategoryDisplayMode
	{
		public static readonly Guid ModeId = new Guid("b0718e7a-433d-4643-a1d9-b686677b6aa4");
		public static readonly Guid ModeExclusiveTokenId = new Guid("9515cd5f-0b6f-408a-a26b-823a38c3a163");
		public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");
		public override Guid Id { get { return ModeId; } }

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Stations with wrong air quantities" : "Замерные станции с неверными расходами"; }
		}
		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
								 ? "Highlights those stations that have measured air quantities differing from the ones calculated in airways by more than the value specified in the «Settings»."
								 : "Подсветка тех замерных станций, у которых расход воздуха отличается от вычисленного расхода в выработке больше, чем на заданную в «Настройках» величину.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public DisplayStationsWithWrongQMode()
		{
			OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(DisplayStationQMode.StationModeId);
		}

		public override bool IsForIndicator { get { return false; } }
	}
}
