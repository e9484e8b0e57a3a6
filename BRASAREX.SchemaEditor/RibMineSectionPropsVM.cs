/*
 * Tree of view models over mine sections for the rib properties panel. RibMineSectionPropsVM
 * builds the root level from sections with no ParentId, sorted by name, and shares its edited-rib
 * list with every node. Each MineSectionVM builds its children on demand, also sorted by name, and
 * keeps a link to its parent node. IsSelected reads as true, false or null from how many of the
 * edited ribs the section holds. Setting it adds or removes those ribs, repaints the section and
 * its parent, and raises a shell event. Then, in a postponed refresh, it checks the parent node or
 * unchecks every child node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	internal class MineSectionVM : ViewModelBase
	{
		#region описательные

		/// <summary>
		/// Событие, вызывается когда в секция был изменен список вентвыработок
		/// </summary>
		public static readonly Guid MineRibsChangedEventId = new Guid("DFC68159-7C0D-4C66-9CC8-DE57345FA04C");

		#endregion

		/// <summary>
		/// parentSection stays null for root nodes; Children passes the creating node for nested
		/// ones.
		/// </summary>
		public MineSectionVM(MineSection section, RibMineSectionPropsVM parentVM, MineSectionVM parentSection = null)
		{
			if (section == null) throw new ArgumentNullException("section");
			if (parentVM == null) throw new ArgumentNullException("parentVM");

			Section = section;
			ParentVM = parentVM;
			ParentSection = parentSection;
		}

		/// <summary>
		/// Участок шахты
		/// </summary>
		public MineSection Section { get; private set; }

		public RibMineSectionPropsVM ParentVM { get; private set; }

		public MineSectionVM ParentSection { get; private set; }

		private List<MineSectionVM> _children;
		private bool _isExpanded = true;

		public string DisplayName { get { return Section.DisplayName; } }

		/// <summary>
		/// Получить / установить статус Выделен (да / нет / частично) для участка шахты
		/// </summary>
		/// <remarks>
		/// Если выделены ВСЕ выбранные вентвыработки - то "Да"
		/// Если не выделена ни одна из выбранных вентвыработок - то "Нет"
		/// Если значения "Да" г "Нет" не подходят - то "Частично"
		/// </remarks>
		public bool? IsSelected
		{
			get
			{
				var section = Section;
				var EditedRibs = ParentVM.EditedRibs;
				// With no edited ribs the section reads as unchecked; without this line, All on an
				// empty list would give true.
				if (EditedRibs.Count == 0) return false;

				// With 3 edited ribs, a section holding all 3 gives true, none gives false, and 1
				// or 2 gives null.
				if (EditedRibs.All(r => section.ContainsRib(r)))
					return true;

				if (EditedRibs.All(r => !section.ContainsRib(r)))
					return false;

				return null;
			}

			set
			{
				// Assigning null changes nothing and raises no notification.
				if (value == null) return;

				var section = Section;
				var EditedRibs = ParentVM.EditedRibs;

				for (int i = 0; i < EditedRibs.Count; i++)
				{
					if (value == true)
					{
						section.AddRib(EditedRibs[i]);
					}
					else
					{
						section.DeleteRib(EditedRibs[i]);
					}
				}

				IoC.MineSections.UpdatePaintedRibs(section);

				// The parent section's painted ribs are updated too, when the section has a
				// parent.
				if (section.Parent() != null)
				{
					IoC.MineSections.UpdatePaintedRibs(section.Parent());
				}

				// Сообщить о изменении списка вентвыработок в участке шахты
				IoC.Shell?.RaiseShellEvent(MineRibsChangedEventId);

				// Propagation is deferred through PostponeRefresh. Checking a node sets its parent
				// node, which recurses up to the root. Unchecking clears every child node, which
				// recurses down. Each nested set repeats the rib edits, the repaint and the shell
				// event.
				IoC.Scene.PostponeRefresh(() =>
				{
					if (value == true)
					{
						if (ParentSection != null) ParentSection.IsSelected = true;
					}
					else if (value == false)
					{
						foreach (var child in Children) child.IsSelected = false;
					}
				});

				// Raised for this node only; nodes changed by propagation raise their own
				// notification when their setter runs.
				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				_isExpanded = value;
				RaisePropertyChanged("IsExpanded");
			}
		}

		public IList<MineSectionVM> Children
		{
			get
			{
				// The child nodes are created on the first read and then reused.
				if (_children == null)
				{
					_children = new List<MineSectionVM>();
					_children.AddRange(Section.ChildSections.OrderBy(s => s.DisplayName).
						Select(s => new MineSectionVM(s, ParentVM, this)));
				}
				return _children;
			}
		}
	}

	internal class RibMineSectionPropsVM : ViewModelBase
	{
		private readonly List<IRib> _editedRibs;
		private List<MineSectionVM> _topSections = new List<MineSectionVM>();

		public RibMineSectionPropsVM(List<IRib> editedRibs)
		{
			// The list is kept by reference, not copied, so every node's IsSelected reads the
			// panel's current snapshot.
			if (editedRibs == null) throw new ArgumentNullException("editedRibs");

			_editedRibs = editedRibs;
			PopulateTopSections();
		}

		internal IList<IRib> EditedRibs { get { return _editedRibs; } }

		public IList<MineSectionVM> TopSections { get { return _topSections; } }

		private void PopulateTopSections()
		{
			_topSections.Clear();
			_topSections.AddRange(IoC.MineSections.Sections.Where(s => !s.ParentId.HasValue).
				OrderBy(s => s.DisplayName).Select(s => new MineSectionVM(s, this)));
		}
	}
}
