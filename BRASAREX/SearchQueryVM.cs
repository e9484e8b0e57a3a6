/*
 * View models for a text search panel. RibItemTypeVM describes a selectable item type with a code,
 * a localized name and an optional icon. SearchQueryVM wraps one ISearchQuery so that its command
 * can hand the query back to the parent TextSearchPanelVM.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    class RibItemTypeVM : ViewModelBase
    {
        /// <summary>
        /// Code -1, which is the default, marks the "any type" entry. A null name is rejected, but
        /// an empty name is allowed.
        /// </summary>
        public RibItemTypeVM(int code = -1, string name = "", ImageSource icon = null)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            Code = code;
            _name = name;
            Icon = icon;
        }


        public bool IsAnyType => Code == -1;
        public int Code { get; }
        private string _name = "";
        /// <summary>
        /// For code -1 the stored name is ignored and a localized "Any" label is shown instead.
        /// </summary>
        public string Name => Code == -1 ? (IoC.LanguageIsEnglish ? "Any" : "Любой") : _name;
        public ImageSource Icon { get; }

        /// <summary>
        /// Collapses the icon element when no icon was given.
        /// </summary>
        public Visibility IconVisibility => Icon == null ? Visibility.Collapsed : Visibility.Visible; 
    }


    class SearchQueryVM : ViewModelBase
    {
        public ISearchQuery Query { get; }
        public TextSearchPanelVM ParentVM { get; }
        private RelayCommand _searchCommand;

        /// <summary>
        /// Both arguments are required, so the forwarding properties and Search never see a null
        /// query or parent.
        /// </summary>
        public SearchQueryVM(ISearchQuery query, TextSearchPanelVM parentVM)
        {
            if (query == null)
            {
                throw new ArgumentNullException(nameof(query));
            }

            if (parentVM == null)
            {
                throw new ArgumentNullException(nameof(parentVM));
            }

            Query = query;
            ParentVM = parentVM;
        }

        public string DisplayName => Query.DisplayName;
        public string Description => Query.Description;
        public string Category => Query.Category;
        public double CategoryOrderIndex => Query.CategoryOrderIndex;

        /// <summary>
        /// Created on first read and then reused. Executing it passes this query to
        /// ParentVM.SearchByQuery.
        /// </summary>
        public ICommand SearchCommand =>
            _searchCommand ?? (_searchCommand = new RelayCommand(args => Search()));

        private void Search()
        {
            ParentVM.SearchByQuery(Query);
        }
    }
}
