/*
 * Wraps one measuring station for display, building its caption from the station's number and,
 * when present, its location.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class MineSectionStationVM : ViewModelBase
	{
		#region .ctor

		public MineSectionStationVM(IRibItem station)
		{
			if (station == null)
				throw new ArgumentNullException("station");

			Station = station;
		}

		#endregion

		#region Properties

		public IRibItem Station { get; private set; }

		public string DisplayName
		{
			get
			{
				// For number "12" and location "Shaft 3" the caption is "12 - Shaft 3"; a null or
				// empty location gives just "12".
				string stationLocation = RibItemsProps.StationLocation(Station);
				if (!string.IsNullOrEmpty(stationLocation))
					return RibItemsProps.StationNumber(Station) + " - " + stationLocation;
				else
					return RibItemsProps.StationNumber(Station);
			}
		}

		#endregion
	}
}
