/*
 * Builds a tree node view model over the flat category list held by the parent form model. A node
 * whose Category is null is the root "All" node; its children are the categories that have no
 * ParentId. Any other node's children are the categories whose ParentId equals its Id. Each child
 * builds its own children in its constructor, so creating a node builds its whole subtree. When a
 * node becomes selected it reports itself to the parent through SelectCategory, and UnselectAll
 * walks a subtree to clear every other selection.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using BRASAREX;

    internal class DictionaryCategoryVM : ViewModelBase
    {
        /// <summary>
        /// The owner form model. It supplies the Categories list and receives selection notices.
        /// </summary>
        private ElementDictionaryFormVM _parentVM;
        private bool _isSelected;
        private bool _isExpanded;

        public DictionaryCategoryDto Category
        {
            get;
            private set;
        }

        private readonly SmartCollection<DictionaryCategoryVM> _children = new SmartCollection<DictionaryCategoryVM>();

        public DictionaryCategoryVM(DictionaryCategoryDto category, ElementDictionaryFormVM parentVM)
        {
            // Only parentVM is checked. A null category is allowed and marks the root node.
            if (parentVM == null) throw new ArgumentNullException("parentVM");

            this.Category = category;
            // The root node starts expanded so the top-level categories show at once. Every other
            // node starts collapsed.
            this._isExpanded = category == null;
            this._parentVM = parentVM;

            // Each new child runs this same constructor, so the whole subtree exists once this
            // call returns.
            this.PopulateChildren();
        }

        public string DisplayName
        {
            get
            {
                if (this.Category != null)
                {
                    return this.Category.DisplayName;
                }

                // The root label is chosen by IoC.LanguageIsEnglish.
                return IoC.LanguageIsEnglish ? "All" : "Все категории";
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                if (this._isSelected != value)
                {
                    this._isSelected = value;

                    // Only a change to true notifies the parent. Clearing the flag does not.
                    if (this._isSelected)
                        this._parentVM.SelectCategory(this);

                    // The notification is raised after SelectCategory runs, so the parent already
                    // sees _isSelected as true on this node.
                    base.RaisePropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            set
            {
                if (this._isExpanded != value)
                {
                    this._isExpanded = value;
                    base.RaisePropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Recursively sets IsSelected to false on every node in this subtree except
        /// selectedCategory. A node that is already unselected raises no event because of the guard
        /// in the setter.
        /// </summary>
        public void UnselectAll(DictionaryCategoryVM selectedCategory)
        {
            if (this != selectedCategory)
                this.IsSelected = false;

            foreach (DictionaryCategoryVM child in this._children)
            {
                child.UnselectAll(selectedCategory);
            }
        }

        public ReadOnlyObservableCollection<DictionaryCategoryVM> Children
        {
            get
            {
                // Each get creates a new read-only wrapper over the same _children collection.
                // Later adds and clears therefore still reach any view bound to it.
                return new ReadOnlyObservableCollection<DictionaryCategoryVM>(this._children);
            }
        }

        /// <summary>
        /// Clears this node's children and refills them from the parent's current Categories,
        /// sorted by DisplayName. The new children start unselected and collapsed, so any earlier
        /// child state is lost.
        /// </summary>
        void PopulateChildren()
        {
            this._children.Clear();

            if (this.Category == null)
            {
                this._children.AddRange(
                    from c in this._parentVM.Categories
                    where c.ParentId == null
                    orderby c.DisplayName
                    select new DictionaryCategoryVM(c, this._parentVM));
            }
            else
            {
                this._children.AddRange(
                    from c in this._parentVM.Categories
                    where c.ParentId != null && c.ParentId == this.Category.Id
                    orderby c.DisplayName
                    select new DictionaryCategoryVM(c, this._parentVM));
            }
        }

        /// <summary>
        /// Rebuilds only this node's children. Use it after the parent's Categories list has
        /// changed.
        /// </summary>
        internal void Refresh()
        {
            this.PopulateChildren();
        }
    }
}
