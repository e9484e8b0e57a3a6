/*
 * Lists the journal-enabled measuring stations of one mine section for a single airflow direction.
 * The list is built once in the constructor, so later changes to the section's stations do not
 * show until a new instance is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class MineSectionStationsVM : ViewModelBase
	{
		#region Fields

		private readonly List<MineSectionStationVM> _stations = new List<MineSectionStationVM>();

		#endregion

		#region .ctor

		public MineSectionStationsVM(MineSection section, AirflowTypes airflowType)
		{
			if (section == null)
				throw new ArgumentNullException("section");

			Section = section;
			AirflowType = airflowType;
			PopulateStations();
		}

		#endregion

		#region Properties

		public AirflowTypes AirflowType { get; private set; }

		public MineSection Section { get; private set; }

		public IEnumerable<MineSectionStationVM> Stations
		{
			get
			{
				return _stations;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only stations flagged for the journal are kept, wrapped in view models and sorted by
		/// their display caption.
		/// </summary>
		private void PopulateStations()
		{
			_stations.Clear();
			if (AirflowType == AirflowTypes.Input)
			{
				_stations.AddRange(MineSectionProps.InStations(Section).Where(s => RibItemsProps.IsUsedInJournal(s)).Select(s => new MineSectionStationVM(s)).OrderBy(s => s.DisplayName));
			}
			else
			{
				// Any airflow type other than Input falls to the return-airflow list.
				_stations.AddRange(MineSectionProps.OutStations(Section).Where(s => RibItemsProps.IsUsedInJournal(s)).Select(s => new MineSectionStationVM(s)).OrderBy(s => s.DisplayName));
			}
		}

		#endregion
	}
}
