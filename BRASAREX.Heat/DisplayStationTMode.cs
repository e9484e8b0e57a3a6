/*
 * Defines the scene display mode that shows measured air temperature at station rib items, listed
 * under the indicators subcategory. Activating it also enables a second display mode through
 * StationModeId, and StationTIndicator checks ModeId to decide whether to show its value.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	internal class DisplayStationTMode : FanInputDataCategoryDisplayMode
	{
		public static readonly Guid ModeId = new Guid( "84c7c444-fc32-49b0-a172-ce63107b0754" );
		public static readonly Guid ModeExclusiveTokenId = new Guid( "101298c9-60a9-4e92-bd6b-c6456bd69860" );
		public static readonly Guid StationModeId = new Guid( "1388c305-323e-42cb-b0a7-8f5bead06b80" );

		public DisplayStationTMode()
		{
			// The handler is attached once per instance, so each activation of this mode also
			// turns on the station mode; nothing in this class turns that mode off again.
			OnActivation += ( object o, EventArgs e ) =>
				{
					IoC.Scene.EnableDisplayMode( StationModeId );
				};
		}

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Air temperature at stations" : "Температура на замерных станциях"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Displays air temperatures measured at stations." :
					"Отображение фактической температуры воздуха в выработках по данным на замерных станциях.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text( CommonUITextModule.RibItemIndicatorsId ); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return true; }
		}
	}
}
