/*
 * One node in the section tree of the new-air-connection dialog. It wraps a mine section and finds
 * its children by filtering the parent view model's flat list of all sections. Selection is
 * allowed only when the parent's target section accepts an air connection from this section, and
 * unselectable nodes are drawn in light gray.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionVM : ViewModelBase
    {
        private bool _isSelected;
        /// <summary>
        /// Starts as true, so the whole tree is expanded when first shown.
        /// </summary>
        private bool _isExpanded = true;

        public MineSectionVM(MineSection section, NewAirConnectionFormVM parentVM)
        {
            if (section == null)
                throw new ArgumentNullException("section");
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            Section = section;
            ParentVM = parentVM;
        }

        public MineSection Section { get; private set; }

        public NewAirConnectionFormVM ParentVM { get; private set; }

        public string DisplayName
        {
            get { return Section.DisplayName; }
        }

        /// <summary>
        /// Ignores unchanged values and any change on a node that cannot be selected. The parent is
        /// notified only when the node becomes selected, and before this node's own
        /// PropertyChanged; deselection does not notify the parent.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                if (!CanBeSelected)
                    return;
                _isSelected = value;
                if (_isSelected)
                    ParentVM.RaiseSelectedSectionChanged();
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                    return;
                _isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Computed on each access from AllSections by matching ParentId to this section's id,
        /// sorted by name.
        /// </summary>
        public IEnumerable<MineSectionVM> Children
        {
            get
            {
                return ParentVM.AllSections.Where(s => s.Section.ParentId == Section.Id).OrderBy(s => s.DisplayName);
            }
        }

        /// <summary>
        /// Asks MineSectionProps with a test connection whose source is this section, without
        /// adding it.
        /// </summary>
        public bool CanBeSelected
        {
            get
            {
                return MineSectionProps.CanAddAirConnection(ParentVM.TargetSection, new AirConnection{ SourceSectionId = Section.Id});
            }
        }

        public Color Foreground
        {
            get
            {
                if (!CanBeSelected)
                    return Colors.LightGray;
                return Colors.Black;
            }
        }
    }
}
