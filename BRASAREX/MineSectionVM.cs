/*
 * A tree node for one mine section: each instance wraps a MineSection and, while it is being
 * constructed, builds child nodes for the sections parented to it, which build their own children
 * in turn. It also holds one column value per applicable indicator. The menu commands attach or
 * detach ribs, select the section's ribs, edit, show or delete it. Child order lives in
 * MineSection.ListIndex, which is rewritten from list position after every change to the child
 * list. Indicator recalculation and Refresh travel down the tree from a node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX
{
    internal class MineSectionVM : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the commands below; each property creates its RelayCommand on first
        /// read and returns that same instance afterwards.
        /// </summary>
        private ICommand _deleteCommand;
        private ICommand _attachRibsWithParentsCommand;
        private ICommand _selectTargetRibsCommand;
        private ICommand _detachRibsWithChildrenCommand;
        private ICommand _editCommand;
        private ICommand _showCommand;

        public ICommand DeleteCommand =>
            _deleteCommand ?? (_deleteCommand = new RelayCommand(_ => Delete()));

        public ICommand AttachRibsWithParentsCommand =>
            _attachRibsWithParentsCommand ?? (_attachRibsWithParentsCommand = new RelayCommand(_ => AttachSelectedRibsWithParents()));

        public ICommand DetachRibsWithChildrenCommand =>
            _detachRibsWithChildrenCommand ?? (_detachRibsWithChildrenCommand = new RelayCommand(_ => DetachSelectedRibWithChildren()));

        public ICommand SelectTargetRibsCommand =>
            _selectTargetRibsCommand ?? (_selectTargetRibsCommand = new RelayCommand(_ => SelectTargetRibs()));

        public ICommand EditCommand =>
            _editCommand ?? (_editCommand = new RelayCommand(_ => Edit()));

        public ICommand ShowCommand =>
            _showCommand ?? (_showCommand = new RelayCommand(_ => Show()));

        /// <summary>
        /// Ids passed to the shell: the first after ribs are attached or detached, the second after
        /// the properties dialog is accepted in Edit.
        /// </summary>
        public static readonly Guid MineRibsChangedEventId = new Guid("dfc68159-7c0d-4c66-9cc8-de57345fa04c");
        public static readonly Guid MineSectionPropsChangedEventId = new Guid("e1d953b7-f939-42dd-b951-438efa665157");
        /// <summary>
        /// Child list whose order is the display order; after RecalcChildIndex each child's
        /// ListIndex equals its position here.
        /// </summary>
        private readonly SmartCollection<MineSectionVM> _childSections = new SmartCollection<MineSectionVM>();
        private readonly SmartCollection<MineSectionColumnValueVM> _columnValues = new SmartCollection<MineSectionColumnValueVM>();
        private readonly MineSectionPanelVM _parentVM;
        private bool _isSelected;
        private bool _isExpanded;
        private bool _menuIsOpen;

        public MineSectionVM(MineSection mineSection, MineSectionPanelVM parentVM, MineSectionVM parentSectionVM)
        {
            // MineSection must be set before PopulateChildSection, whose filter reads
            // MineSection.Id. parentSectionVM may be null for a top-level node.
            MineSection = mineSection ?? throw new ArgumentNullException(nameof(mineSection));
            _parentVM = parentVM ?? throw new ArgumentNullException(nameof(parentVM));
            ParentSectionVM = parentSectionVM;
            PopulateChildSection();
            UpdateColumnValuesList();
        }

        public MineSection MineSection { get; private set; }
        public MineSectionVM ParentSectionVM { get; internal set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded == value)
                    return;

                _isExpanded = value;
                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        /// <summary>
        /// Pre-order walk: the action runs on this node first, then on each child's subtree in list
        /// order.
        /// </summary>
        public void DoForeachSection(Action<MineSectionVM> doAction)
        {
            if (doAction == null)
                throw new ArgumentNullException(nameof(doAction));

            doAction(this);

            foreach (var child in _childSections)
                child.DoForeachSection(doAction);
        }

        public string DisplayName => MineSection.DisplayName;

        /// <summary>
        /// Uses the applicable template with the highest Priority: OrderBy then LastOrDefault, so
        /// among equal priorities the last one wins. With no applicable template the color is
        /// LightGray.
        /// </summary>
        public Color BorderColor =>
            (IoC.SectionTemplates().Where(t => t.IsApplicable).OrderBy(t => t.Priority).LastOrDefault()
             ?? (IMineSectionRenderTemplate)null)?.BorderColor(MineSection) ?? Colors.LightGray;

        /// <summary>
        /// Same template choice as BorderColor; with no applicable template the thickness is 1.
        /// </summary>
        public Thickness BorderThickness =>
            (IoC.SectionTemplates().Where(t => t.IsApplicable).OrderBy(t => t.Priority).LastOrDefault()
             ?? (IMineSectionRenderTemplate)null)?.BorderThickness(MineSection) ?? new Thickness(1);

        /// <summary>
        /// A new read-only wrapper on each read, but it views the live list, so later changes to
        /// _childSections show through it.
        /// </summary>
        public ReadOnlyObservableCollection<MineSectionVM> ChildSections =>
            new ReadOnlyObservableCollection<MineSectionVM>(_childSections);

        public ReadOnlyObservableCollection<MineSectionColumnValueVM> ColumnValues =>
            new ReadOnlyObservableCollection<MineSectionColumnValueVM>(_columnValues);

        public bool MenuIsOpen
        {
            get => _menuIsOpen;
            set
            {
                if (_menuIsOpen == value)
                    return;

                _menuIsOpen = value;
                RaisePropertyChanged(nameof(MenuIsOpen));
            }
        }

        /// <summary>
        /// A child that is already present is moved to the end. For example, with [A,B,C], adding A
        /// gives [B,C,A] and ListIndex values B=0, C=1, A=2.
        /// </summary>
        internal void AddChildSection(MineSectionVM childSection)
        {
            if (childSection == null)
                throw new ArgumentNullException(nameof(childSection));

            if (!_childSections.Contains(childSection))
            {
                _childSections.Add(childSection);
                RecalcChildIndex();
                return;
            }
            _childSections.Remove(childSection);
            _childSections.Add(childSection);
            RecalcChildIndex();
        }

        /// <summary>
        /// An absent child is ignored and no reindexing happens.
        /// </summary>
        internal void RemoveChildSection(MineSectionVM childSection)
        {
            if (childSection == null)
                throw new ArgumentNullException(nameof(childSection));

            if (!_childSections.Contains(childSection))
                return;

            _childSections.Remove(childSection);
            RecalcChildIndex();
        }

        /// <summary>
        /// Inserts at newParentVM's ListIndex, so sectionVM lands just before it. For example, with
        /// [A,B,P,C] and P.ListIndex 2, the result is [A,B,S,P,C] and P becomes 3. That ListIndex
        /// must be at most Count, or Insert throws.
        /// </summary>
        public void InsertChildSections(MineSectionVM sectionVM, MineSectionVM newParentVM)
        {
            sectionVM.MineSection.ListIndex = newParentVM.MineSection.ListIndex;
            _childSections.Insert(newParentVM.MineSection.ListIndex, sectionVM);
            RecalcChildIndex();
        }

        /// <summary>
        /// Places sectionVM right after newParentVM. For example, with [A,S,B,P], removing S gives
        /// [A,B,P]; P is at 2, so the target is 3, which equals Count, and S is appended to give
        /// [A,B,P,S]. If newParentVM is not in the list, IndexOf returns -1 and S goes to the
        /// front.
        /// </summary>
        public void InsertaAfterChildSections(MineSectionVM sectionVM, MineSectionVM newParentVM)
        {
            sectionVM.MineSection.ListIndex = newParentVM.MineSection.ListIndex;
            // The section is removed before the insert position is taken, so the position is read
            // from newParentVM's place in the list after the removal.
            _childSections.Remove(sectionVM);
            var targetIndex = _childSections.IndexOf(newParentVM) + 1;
            if (_childSections.Count == targetIndex)
            {
                _childSections.Add(sectionVM);
            }
            else
            {
                _childSections.Insert(targetIndex, sectionVM);
            }

            RecalcChildIndex();
        }

        /// <summary>
        /// Children are the sections whose ParentId equals this Id, ordered by their stored
        /// ListIndex. Each new child VM populates its own children in its constructor, so the whole
        /// subtree is built here.
        /// </summary>
        private void PopulateChildSection()
        {
            _childSections.Clear();
            _childSections.AddRange(IoC.MineSections.Sections
                .Where(s => s.ParentId != null && s.ParentId == MineSection.Id).OrderBy(s => s.ListIndex)
                .Select(s => new MineSectionVM(s, _parentVM, this)));
        }

        /// <summary>
        /// Writes each child's list position back to the model, closing any gaps or duplicates left
        /// by inserts and removals.
        /// </summary>
        private void RecalcChildIndex()
        {
            for (int i = 0; i < _childSections.Count; i++)
            {
                _childSections[i].MineSection.ListIndex = i;
            }
        }

        private void Delete()
        {
            _parentVM.DeleteSection(this);
        }

        /// <summary>
        /// Order: run and register the command, report the attached count, recalculate indicators
        /// across the panel, raise the ribs-changed event, redraw the scene, then close the menu.
        /// </summary>
        private void AttachSelectedRibsWithParents()
        {
            var cmd = new AddRibsToMineSectionWithParentsCommand(MineSection);
            cmd.Execute();
            cmd.Register();

            var title = IoC.LanguageIsEnglish ? "Mine sections" : "Участки рудника";
            var message = IoC.LanguageIsEnglish ? $"{cmd.AttachedRibsCount} airways were attached." : $"Было привязано {cmd.AttachedRibsCount} выработок.";
            IoC.Notification.Notify(title, message);

            _parentVM.RecalculateAllIndicators();

            IoC.Shell?.RaiseShellEvent(MineRibsChangedEventId);
            IoC.Scene.Refresh();
            MenuIsOpen = false;
        }

        private IEnumerable<IRib> PaintedRibs()
        {
            // Rib ids that the scene cannot resolve are dropped.
            return MineSection.PaintedRibs().Select(ribId => IoC.Scene.Rib(ribId)).Where(r => r != null);
        }

        public IEnumerable<IRib> AllRibs()
        {
            return MineSection.ChildRibIds().Select(ribId => IoC.Scene.Rib(ribId)).Where(r => r != null);
        }

        /// <summary>
        /// Clear and add are wrapped in one container command, so they are registered as a single
        /// step that replaces the current selection with this section's ribs.
        /// </summary>
        private void SelectTargetRibs()
        {
            var ribs = MineSection.Ribs().ToArray();
            var header = IoC.LanguageIsEnglish ? "Selecting mine section's airways" : "Выделение выработок у участка";

            new ContainerCommand(header,
                    new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(ribs))
                .Execute().Register();

            MenuIsOpen = false;
        }

        /// <summary>
        /// Same sequence as attaching, using the detached count.
        /// </summary>
        private void DetachSelectedRibWithChildren()
        {
            var cmd = new RemoveRibsFromMineSectionWithChildrenCommand(MineSection);
            cmd.Execute();
            cmd.Register();

            var title = IoC.LanguageIsEnglish ? "Mine sections" : "Участки рудника";
            var message = IoC.LanguageIsEnglish ? $"{cmd.DetachedRibsCount} airways were dettached." : $"Было отсоединено {cmd.DetachedRibsCount} выработок.";
            IoC.Notification.Notify(title, message);

            _parentVM.RecalculateAllIndicators();

            IoC.Shell?.RaiseShellEvent(MineRibsChangedEventId);
            IoC.Scene.Refresh();
            MenuIsOpen = false;
        }

        internal void Edit()
        {
            // Nothing happens unless the dialog returns true; a cancelled or closed dialog leaves
            // the scene and tree untouched.
            var form = new MineSectionPropsForm(MineSection) { Owner = IoC.Shell.OwnerForDialogs };
            if (form.ShowDialog() != true)
                return;
            RefreshPaintedRibs();
            Refresh(true);
            IoC.Shell.RaiseShellEvent(MineSectionPropsChangedEventId);
        }

        internal void RefreshPaintedRibs()
        {
            // Re-renders every rib in the scene, not only this section's.
            IoC.Scene.Ribs().ToList().ForEach(r => r.Render(false));
        }

        internal void UpdateColumnValuesList()
        {
            // Rebuilt from all registered indicators; only applicable ones are kept, in OrderIndex
            // order, one column each.
            _columnValues.Clear();
            _columnValues.AddRange(IoC.Default.GetAll<IMineSectionIndicator>()
                .Where(i => i.IsApplicable)
                .OrderBy(i => i.OrderIndex)
                .Select(i => new MineSectionColumnValueVM(MineSection, i)));
        }

        /// <summary>
        /// Children are recalculated before this node's own columns, depth first. Only columns
        /// whose indicator id is in indicatorIds are recalculated, and tokenId is passed to each.
        /// ToList takes a copy, so the loops do not enumerate the live collections directly.
        /// </summary>
        internal void RecalculateIndicators(IEnumerable<Guid> indicatorIds, Guid tokenId)
        {
            UIHelpers.UpdateUI();
            ChildSections.ToList().ForEach(childSection => childSection.RecalculateIndicators(indicatorIds, tokenId));
            _columnValues.ToList().ForEach(column =>
            {
                // indicatorIds is searched again for each column.
                if (indicatorIds.Contains(column.Indicator.Id))
                    column.Recalculate(tokenId);
                UIHelpers.UpdateUI();
            });
            UIHelpers.UpdateUI();
        }

        /// <summary>
        /// The shown section is set before the display mode is enabled.
        /// </summary>
        private void Show()
        {
            MenuIsOpen = false;
            IoC.Scene.MineSectionShown = MineSection;
            IoC.Scene.EnableDisplayMode(ShowSelectedMineSectionMode.ModeId);
        }

        /// <summary>
        /// Raises change notices for the computed properties and refreshes each column. With
        /// withChidlren true, it refreshes the whole subtree.
        /// </summary>
        public void Refresh(bool withChidlren = false)
        {
            RaisePropertyChanged(nameof(DisplayName));
            RaisePropertyChanged(nameof(BorderColor));
            RaisePropertyChanged(nameof(BorderThickness));

            foreach (var columnValue in _columnValues)
            {
                columnValue.Refresh();
            }

            if (withChidlren)
                foreach (var c in ChildSections)
                    c.Refresh(true);
        }
    }
}
