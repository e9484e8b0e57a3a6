/*
 * Presents one mine section as a tree node whose checkboxes show and set whether the parent's
 * selected stations are intake or return stations of that section. Reads compare the section's
 * station lists against ParentVM.Stations; writes add or remove every parent station at once.
 * Children builds child nodes from all sections whose parent id matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class StationMineSectionVM : ViewModelBase
	{
		#region Fields

		/// <summary>
		/// Nodes start expanded.
		/// </summary>
		private bool _isExpanded = true;

		#endregion

		#region .ctor

		public StationMineSectionVM(MineSection section, StationSectionPropsVM parentVM)
		{
			if (section == null)
				throw new ArgumentNullException("section");
			if (parentVM == null)
				throw new ArgumentNullException("parentVM");

			Section = section;
			ParentVM = parentVM;
		}

		#endregion

		#region Properties

		public MineSection Section { get; private set; }

		public StationSectionPropsVM ParentVM { get; private set; }

		public string DisplayName
		{
			get
			{
				return Section.DisplayName;
			}
		}

		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			set
			{
				if (_isExpanded == value)
					return;
				_isExpanded = value;
				RaisePropertyChanged("IsExpanded");
			}
		}

		/// <summary>
		/// True when every parent station is an intake station here, false when none is, null when
		/// mixed; with no parent stations it reads true.
		/// </summary>
		public bool? InStation
		{
			get
			{
				// A lookup by id makes each membership test cheap while the parent stations are
				// scanned.
				var inStations = MineSectionProps.InStations(Section).ToLookup(s => s.Id);
				if (ParentVM.Stations.All(s => inStations.Contains(s.Id)))
				{
					return true;
				}
				if (ParentVM.Stations.All(s => !inStations.Contains(s.Id)))
				{
					return false;
				}
				return null;
			}
			set
			{
				// The indeterminate state carries no target value, so it changes nothing.
				if (value == null)
						return;
				foreach (var station in ParentVM.Stations)
				{
					if (value == true)
						MineSectionProps.AddInStation(Section, station.Id);
					else
						MineSectionProps.RemoveInStation(Section, station.Id);
				}
			}
		}

		public bool? OutStation
		{
			get
			{
				var outStations = MineSectionProps.OutStations(Section).ToLookup(s => s.Id);
				if (ParentVM.Stations.All(s => outStations.Contains(s.Id)))
				{
					return true;
				}
				if (ParentVM.Stations.All(s => !outStations.Contains(s.Id)))
				{
					return false;
				}
				return null;
			}
			set
			{
				if (value == null)
					return;
				foreach (var station in ParentVM.Stations)
				{
					if (value == true)
						MineSectionProps.AddOutStation(Section, station.Id);
					else
						MineSectionProps.RemoveOutStation(Section, station.Id);
				}
			}
		}

		/// <summary>
		/// Each read creates fresh child view models, so their IsExpanded state is not kept between
		/// reads.
		/// </summary>
		public IEnumerable<StationMineSectionVM> Children
		{
			get
			{
				return IoC.MineSections.Sections.Where(s => s.ParentId == Section.Id).OrderBy(s => s.DisplayName).Select(s => new StationMineSectionVM(s, ParentVM));
			}
		}

		#endregion
	}
}
