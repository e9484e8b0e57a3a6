/*
 * Builds the data for the source-picker tree: one MineSectionVM for every section in
 * IoC.MineSections, plus the root nodes whose ParentId is null, sorted by name. Child nodes are
 * found by each MineSectionVM through AllSections, and selection changes are passed to the dialog
 * through SelectedSectionChanged.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using System.Linq;

namespace BRASAREX.AirRequirements
{
    internal class NewAirConnectionFormVM : ViewModelBase
    {
        private readonly List<MineSectionVM> _topSections = new List<MineSectionVM>();
        private readonly List<MineSectionVM> _allSections = new List<MineSectionVM>(); 

        public NewAirConnectionFormVM(MineSection targetSection)
        {
            if (targetSection == null)
                throw new ArgumentNullException("targetSection");
            TargetSection = targetSection;
            PopulateTopSections();
        }

        public MineSection TargetSection { get; private set; }

        public IEnumerable<MineSectionVM> TopSections
        {
            get { return _topSections; }
        }

        public IEnumerable<MineSectionVM> AllSections
        {
            get { return _allSections; }
        } 

        /// <summary>
        /// Returns the first selected node in AllSections order, or null when none is selected.
        /// </summary>
        public MineSection SelectedSection
        {
            get { return _allSections.FirstOrDefault(s => s.IsSelected)?.Section; }
        }

        public event EventHandler SelectedSectionChanged;

        /// <summary>
        /// Called by a MineSectionVM when it becomes selected.
        /// </summary>
        internal void RaiseSelectedSectionChanged()
        {
            SelectedSectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears both lists before building them, so the lists hold each section only once even if
        /// this runs again.
        /// </summary>
        private void PopulateTopSections()
        {
            _topSections.Clear();
            _allSections.Clear();
            _allSections.AddRange(IoC.MineSections.Sections.Select(s => new MineSectionVM(s, this)));
            _topSections.AddRange(_allSections.Where(s => s.Section.ParentId == null).OrderBy(s => s.DisplayName));
        }
    }
}
