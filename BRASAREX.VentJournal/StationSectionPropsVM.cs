using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	/// <summary>
	/// The tree of mine sections for the selected stations; each node assigns them to the
	/// section's intake or return airflow.
	/// </summary>
	internal class StationSectionPropsVM : ViewModelBase
	{
		#region .ctor

		public StationSectionPropsVM(List<IRibItem> stations)
		{
			if (stations == null)
				throw new ArgumentNullException("stations");

			Stations = stations;
		}

		#endregion

		#region Properties

		public List<IRibItem> Stations { get; private set; }

		/// <summary>
		/// Root sections by name; their children come through StationMineSectionVM.Children.
		/// </summary>
		public IEnumerable<StationMineSectionVM> Sections
		{
			get
			{
				return IoC.MineSections.Sections.Where(s => !s.ParentId.HasValue).OrderBy(s => s.DisplayName).Select(s => new StationMineSectionVM(s, this));
			}
		}

		#endregion
	}
}
