/*
 * Backs a search panel that fills one shared result list from the scene in four ways: a
 * case-insensitive substring match on searchable text, a predefined query, an indicator value
 * compared with a user-entered number within a tolerance, or a rib item type code. Every search
 * clears the results and the selection, adds one FoundObjectVM per hit sorted by display name
 * (text search sorts by priority first), then updates NothingWasFound. A mode field picks which of
 * three input panels is visible, and all six visibility properties are re-raised together when it
 * changes. Indicator, query and type lists are filled from the IoC container at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX
{
  class TextSearchPanelVM : ViewModelBase
  {
    #region private

    /// <summary>
    /// Modes that pick the visible input panel; the Panel and Button visibility properties all read
    /// _currentSearchType.
    /// </summary>
    private enum SearchTypes
    {
      TextSearch,
      IndicatorSearch,
      RibItemTypeSearch
    }

    /// <summary>
    /// Starts in text mode, so the text panel is visible and its switch button is hidden.
    /// </summary>
    private SearchTypes _currentSearchType = SearchTypes.TextSearch;
    private List<SearchQueryVM> _queries = new List<SearchQueryVM>();
    /// <summary>
    /// The single result list written by every search; Items exposes it read-only.
    /// </summary>
    private readonly SmartCollection<FoundObjectVM> _items = new SmartCollection<FoundObjectVM>();
    private string _filterValue = "";
    private bool _nothingWasFound;
    /// <summary>
    /// Set by the text, query and indicator searches and cleared by ClearSearchResults; FilterValue
    /// uses it to decide whether emptying the text also empties the results.
    /// </summary>
    private bool _searchWasMade;
    private RelayCommand _searchCommand;
    private RelayCommand _searchByRibItemTypeCommand;
    private RelayCommand _selectObjectCommand;
    private RelayCommand _displayTextSearchCommand;
    private RelayCommand _displayIndicatorSearchCommand;
    private RelayCommand _displayRibItemSearchCommand;

    /// <summary>
    /// Picks the indicator family; PopulateIndicators and IndicatorSearch act only on "Ribs",
    /// "RibItems" or "RibEndNodes".
    /// </summary>
    private string _selectedObjectTypeName = "Ribs";
    private readonly SmartCollection<IObjectIndicator> _indicators = new SmartCollection<IObjectIndicator>();
    private IObjectIndicator _selectedIndicator;
    private readonly SmartCollection<RibItemTypeVM> _itemTypes = new SmartCollection<RibItemTypeVM>();
    private double? _selectedValue;
    /// <summary>
    /// Tolerance that widens every comparison in IndicatorValueIsFilterVisible; null is treated as
    /// 0.
    /// </summary>
    private double? _accuracy = 0.1;
    /// <summary>
    /// Matched by name against five operators in IndicatorValueIsFilterVisible; any other string
    /// matches no object.
    /// </summary>
    private string _selectedOperator = "Less";
    private RelayCommand _indicatorSearchCommand;

    public TextSearchPanelVM()
    {
      // Each scene reload drops the current hits and filter text.
      IoC.Scene.SceneReloaded += (o, e) => ClearSearchResults();
      // Fills indicators for the initial "Ribs" family and selects the first one.
      PopulateIndicators();
      PopulateSearchQueries();
      PopulateItemTypes();
    }

    #endregion

    #region public

    

    /// <summary>
    /// Стандартные поисковые запросы, сгруппированные по категориям.
    /// </summary>
    public System.Windows.Data.CollectionView Queries
    {
      get
      {
        // Groups the default view of the query list by each query's Category property.
        var view = (CollectionView)CollectionViewSource.GetDefaultView(_queries);
        view.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
        return view;
      }
    }

    /// <summary>
    /// Найденные объекты.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyObservableCollection<FoundObjectVM> Items
    {
      // Each read returns a new read-only wrapper over _items, so it reflects later changes to the
      // list.
      get { return new System.Collections.ObjectModel.ReadOnlyObservableCollection<FoundObjectVM>(_items); }
    }

    /// <summary>
    /// Команда выполняет поиск объектов.
    /// </summary>
    public ICommand SearchCommand
    {
      get
      {
        // The command is created on first read and reused; SearchByText calls RefreshCanExecute on
        // _searchCommand, so it relies on this getter having created the command first.
        return _searchCommand ?? (_searchCommand = new RelayCommand(
          args => SearchByText()));
      }
    }

    /// <summary>
    /// Команда выполняет поиск объектов.
    /// </summary>
    public ICommand SearchByRibItemTypeCommand
    {
      get
      {
        return _searchByRibItemTypeCommand ?? (_searchByRibItemTypeCommand = new RelayCommand(
          args => SearchByRibItemType()));
      }
    }

    /// <summary>
    /// Команда выделяет выбранный объект на сцене.
    /// </summary>
    public ICommand SelectObjectCommand
    {
      get
      {
        return _selectObjectCommand ?? (_selectObjectCommand = new RelayCommand(
          args => SelectObject()));
      }
    }

    /// <summary>
    /// Переключает поиск по тексту.
    /// </summary>
    public ICommand DisplayTextSearchCommand
    {
      get
      {
        return _displayTextSearchCommand ?? (_displayTextSearchCommand = new RelayCommand(
          args => DisplayTextSearch()));
      }
    }

    /// <summary>
    /// Переключает поиск по индикатору
    /// </summary>
    public ICommand DisplayIndicatorSearchCommand
    {
      get
      {
        return _displayIndicatorSearchCommand ?? (_displayIndicatorSearchCommand = new RelayCommand(
          args => DisplayIndicatorSearch()));
      }
    }

    /// <summary>
    /// Переключает поиск по типам обьектов
    /// </summary>
    public ICommand DisplayRibItemSearchCommand
    {
      get
      {
        return _displayRibItemSearchCommand ?? (_displayRibItemSearchCommand = new RelayCommand(
          args => DisplayRibTypeSearch()));
      }
    }

    /// <summary>
    /// Команда выполняет поиск объектов по индикатору.
    /// </summary>
    public ICommand IndicatorSearchCommand
    {
      get
      {
        return _indicatorSearchCommand ?? (_indicatorSearchCommand = new RelayCommand(
          args => IndicatorSearch()));
      }
    }

    #region Texts For MultiLanguage

    /// <summary>
    /// Текст кнопки переключения поиска по тексту
    /// </summary>
    public string DisplayTextSearchButtonText
    {
      get
      {
        // Label follows IoC.LanguageIsEnglish: English text when set, Russian otherwise.
        if (IoC.LanguageIsEnglish) return "Text"; ; return "Текст";
      }
    }

    /// <summary>
    /// Текст кнопки переключения поиска по индикаторам
    /// </summary>
    public string DisplayIndicatorSearchButtonText
    {
      get
      {
        if (IoC.LanguageIsEnglish) return "Indicators"; ; return "Индикаторы";
      }
    }

    /// <summary>
    /// Текст кнопки переключения поиска по типам объектов
    /// </summary>
    public string DisplayRibTypeSearchButtonText
    {
      get
      {
        if (IoC.LanguageIsEnglish) return "Object Types"; ; return "Типы объектов";
      }
    }

    #endregion Texts For MultiLanguage

    /// <summary>
    /// Поисковый запрос.
    /// </summary>
    public string FilterValue
    {
      get { return _filterValue; }
      set
      {
        // The equality check also stops the reassignment of "" made by ClearSearchResults from
        // re-entering this setter.
        if (_filterValue == value) return;
        _filterValue = value;
        // Clearing the text after a search empties the results; before any search it only updates
        // the text.
        if (string.IsNullOrEmpty(_filterValue) && _searchWasMade)
          ClearSearchResults();

        RaisePropertyChanged("FilterValue");
      }
    }

    public bool NothingWasFound
    {
      get { return _nothingWasFound; }
      set
      {
        _nothingWasFound = value;
        RaisePropertyChanged("NothingWasFound");
      }
    }

    private void SearchByText()
    {
      // An empty filter means a search for objects with empty text, so the user is asked to
      // confirm first and anything other than Yes cancels.
      if (string.IsNullOrEmpty(FilterValue))
      {
        string attention = IoC.LanguageIsEnglish ? "Find the objects that have empty property values?" : "Найти все объекты с пустыми полями?";
        if (IoC.MessageBox.ShowAskMessage(attention, false) != MessageBoxResult.Yes) return;
      }

      _items.Clear();
      SelectedObject = null;
      // Hits appear by SearchResultPriority, then by DisplayName within equal priority.
      foreach (var obj in IoC.Scene.TextSearchableObjects().OrderBy(o => o.SearchResultPriority).ThenBy(o => o.DisplayName))
      {
        // With text, null searchable text counts as "" and both sides are lowercased, so "RIB"
        // matches "main rib 3"; with no text, only objects whose text equals "" exactly are added,
        // not those returning null.
        if (!string.IsNullOrEmpty(FilterValue))
        {
          if ((obj.SearchableText() ?? "").ToLower().Contains(FilterValue.ToLower()))
            _items.Add(new FoundObjectVM(obj));
        }
        else if (obj.SearchableText() == "") _items.Add(new FoundObjectVM(obj));
      }

      NothingWasFound = _items.Count == 0;
      _searchWasMade = true;
      // Lets the command re-query whether it can run now that a search has been made.
      _searchCommand.RefreshCanExecute();
    }

    /// <summary>
    /// Runs a predefined query into the shared result list; a null query throws
    /// ArgumentNullException.
    /// </summary>
    internal void SearchByQuery(ISearchQuery query)
    {
      if (query == null) throw new ArgumentNullException("query");
      _items.Clear();
      SelectedObject = null;
      // Resetting the text may run ClearSearchResults, which is why it comes after the clear and
      // before any hit is added, so it cannot wipe the query results.
      FilterValue = "";


      // Query results are sorted by DisplayName only, whatever order the query returns.
      List<ITextSearchable> textSearchables = query.Search().OrderBy(o=>o.DisplayName).ToList();
      for (int i = 0; i < textSearchables.Count; i++)
      {
        
        _items.Add(new FoundObjectVM(textSearchables[i]));
      }
      

      NothingWasFound = _items.Count == 0;
      _searchWasMade = true;
    }

    #region RibItemTemplate search

    /// <summary>
    /// Lists visible rib items whose ItemCode equals the selected type's Code; unlike the other
    /// searches it leaves _searchWasMade unchanged.
    /// </summary>
    private void SearchByRibItemType()
    {
      _items.Clear();
      SelectedObject = null;
      FilterValue = "";
      // With the "any type" entry selected nothing is added, so NothingWasFound becomes true.
      if (SelectedItemType?.IsAnyType != true)
      {
        int itemCode = SelectedItemType.Code;
        List<IRibItem> itemsWithType = IoC.Scene.VisibleRibItems().Where(i => i.ItemCode == itemCode).OrderBy(o => o.DisplayName).ToList();
        for (int i = 0; i < itemsWithType.Count; i++)
        {
          _items.Add(new FoundObjectVM(itemsWithType[i]));
        }
      }

      NothingWasFound = _items.Count == 0;
    }

    #endregion RibItemTemplate search

    /// <summary>
    /// Returns the panel to its pre-search state: empty text, no hits, no nothing-found flag.
    /// </summary>
    private void ClearSearchResults()
    {
      FilterValue = "";
      _items.Clear();
      NothingWasFound = false;
      _searchWasMade = false;
    }

    #region Selection

    /// <summary>
    /// Plain property with no change notification; every search resets it to null.
    /// </summary>
    public FoundObjectVM SelectedObject { get; set; }

    private void SelectObject()
    {
      if (SelectedObject == null) return;
      // Executes and registers a selection command for the found object, then moves the scene to
      // the object's searchable location; does nothing when no row is selected.
      new SetSelectedObjectCommand(SelectedObject.Object).Execute().Register();
      IoC.Scene.MoveToLocation(SelectedObject.Object.SearchableLocation());
    }

    #endregion


    #region Search Panel Visibility

    /// <summary>
    /// Exactly one of the three panel properties is Visible for any value of _currentSearchType.
    /// </summary>
    public Visibility TextSearchPanelVisibility
    {
      get
      {
        return _currentSearchType == SearchTypes.TextSearch ? Visibility.Visible : Visibility.Collapsed;
      }
    }
    public Visibility IndicatorSearchPanelVisibility
    {
      get { return _currentSearchType == SearchTypes.IndicatorSearch ? Visibility.Visible : Visibility.Collapsed; }
    }
    public Visibility RibItemTypeSearchPanelVisibility
    {
      get { return _currentSearchType == SearchTypes.RibItemTypeSearch ? Visibility.Visible : Visibility.Collapsed; }
    }

    #endregion 

    /// <summary>
    /// Changing the family rebuilds the indicator list and reselects its first entry.
    /// </summary>
    public string SelectedObjectTypeName
    {
      get
      {
        return _selectedObjectTypeName;
      }
      set
      {
        if (_selectedObjectTypeName == value) return;
        _selectedObjectTypeName = value;
        RaisePropertyChanged("SelectedObjectTypeName");
        RaisePropertyChanged("RibItemTypeSearchPanelVisibility");
        PopulateIndicators();
      }
    }

    public System.Collections.ObjectModel.ReadOnlyObservableCollection<IObjectIndicator> Indicators
    {
      get { return new System.Collections.ObjectModel.ReadOnlyObservableCollection<IObjectIndicator>(_indicators); }
    }

    /// <summary>
    /// For a name other than the three known families the list stays empty and SelectedIndicator
    /// becomes null, which makes IndicatorSearch return at once.
    /// </summary>
    private void PopulateIndicators()
    {
      _indicators.Clear();
      if (_selectedObjectTypeName == "Ribs")
        _indicators.AddRange(IoC.Default.GetAll<IRibIndicator>().Where(i => i.IsSearchVisible).OrderBy(i => i.DisplayName));
      if (_selectedObjectTypeName == "RibItems")
        _indicators.AddRange(IoC.Default.GetAll<IRibItemIndicator>().Where(i => i.IsSearchVisible).OrderBy(i => i.DisplayName));
      if (_selectedObjectTypeName == "RibEndNodes")
        _indicators.AddRange(IoC.Default.GetAll<IRibEndNodeIndicator>().Where(i => i.IsSearchVisible).OrderBy(i => i.DisplayName));
      SelectedIndicator = _indicators.FirstOrDefault();
    }

    

    public IObjectIndicator SelectedIndicator
    {
      get
      {
        return _selectedIndicator;
      }
      set
      {
        // SelectedValueUnit is read from the indicator, so its change is raised here as well.
        if (_selectedIndicator == value) return;
        _selectedIndicator = value;
        RaisePropertyChanged("SelectedIndicator");
        RaisePropertyChanged("SelectedValue");
        RaisePropertyChanged("SelectedValueUnit");
      }
    }

    
    public double? SelectedValue
    {
      get
      {
        return _selectedValue;
      }
      set
      {
        if (_selectedValue == value) return;
        _selectedValue = value;
        RaisePropertyChanged("SelectedValue");
      }
    }

    public double? Accuracy
    {
      get { return _accuracy; }
      set
      {
        // Negative tolerances are ignored without notice; null is accepted and later treated as 0.
        if (value < 0) return;
        _accuracy = value;
        RaisePropertyChanged("Accuracy");
      }
    }
    


    public string SelectedValueUnit
    {
      get
      {
        if (SelectedIndicator == null) return "";
        return SelectedIndicator.UnitOfMeasure;
      }
    }

    public string SelectedOperator
    {
      get
      {
        return _selectedOperator;
      }
      set
      {
        if (_selectedOperator == value) return;
        _selectedOperator = value;
        RaisePropertyChanged("SelectedOperator");
      }
    }

    /// <summary>
    /// Each Display method only switches the mode and re-raises visibility; results and inputs are
    /// kept.
    /// </summary>
    private void DisplayTextSearch()
    {
      _currentSearchType = SearchTypes.TextSearch;
      UpdatePanelsVisibility();
    }

    private void DisplayIndicatorSearch()
    {
      _currentSearchType = SearchTypes.IndicatorSearch;
      UpdatePanelsVisibility();
    }

    private void DisplayRibTypeSearch()
    {
      _currentSearchType = SearchTypes.RibItemTypeSearch;
      UpdatePanelsVisibility();
    }

    /// <summary>
    /// The switch button for the active mode is hidden and the other two are shown.
    /// </summary>
    public Visibility TextSearchButtonVisibility
    {
      get { return _currentSearchType != SearchTypes.TextSearch ? Visibility.Visible : Visibility.Collapsed; }
    }
    public Visibility IndicatorSearchButtonVisibility
    {
      get { return _currentSearchType != SearchTypes.IndicatorSearch ? Visibility.Visible : Visibility.Collapsed; }
    }
    public Visibility RibItemTypeSearchButtonVisibility
    {
      get { return _currentSearchType != SearchTypes.RibItemTypeSearch ? Visibility.Visible : Visibility.Collapsed; }
    }

    private void UpdatePanelsVisibility()
    {
      RaisePropertyChanged("TextSearchPanelVisibility");
      RaisePropertyChanged("IndicatorSearchPanelVisibility");
      RaisePropertyChanged("RibItemTypeSearchPanelVisibility");
      RaisePropertyChanged("TextSearchButtonVisibility");
      RaisePropertyChanged("IndicatorSearchButtonVisibility");
      RaisePropertyChanged("RibItemTypeSearchButtonVisibility");
    }

    /// <summary>
    /// Returns false when either value is null; quantity indicators are first converted to display
    /// units so they compare with what the user typed. Example with SelectedValue 5 and Accuracy
    /// 0.1: "Less" keeps 5.05 (5.05 &lt; 5.1), "Greater" keeps 4.95 (4.95 &gt; 4.9), "Equal" keeps
    /// 4.9 to 5.1 inclusive.
    /// </summary>
    private bool IndicatorValueIsFilterVisible(IObjectIndicator indicator, double? indicatorValue)
    {
      if (SelectedValue == null) return false;
      if (indicatorValue == null) return false;
      if ( indicator is IObjectQuantityIndicator)
        indicatorValue = IoC.UnitDisplayValue((indicator as IObjectQuantityIndicator).QuantityId, indicatorValue.Value, true);

      double accuracy = Accuracy ?? 0;
      switch (SelectedOperator)
      {
        case "Less": return indicatorValue < SelectedValue + accuracy;
        case "LessOrEqual": return indicatorValue <= SelectedValue + accuracy;
        case "Greater": return indicatorValue > SelectedValue - accuracy;
        case "GreaterOrEqual": return indicatorValue >= SelectedValue - accuracy;
        case "Equal":
          double delta = Math.Abs(indicatorValue.Value - SelectedValue.Value); 
          return delta <= accuracy;
      }
      return false;
    }

    /// <summary>
    /// A null or "any type" selection lets every item through; otherwise the item's Template.Code
    /// must equal the selected Code.
    /// </summary>
    private bool RibItemTypeIsFilterVisible(IRibItem item)
    {
      if ((SelectedItemType == null) || SelectedItemType.IsAnyType) return true;
      return item.Template.Code == SelectedItemType.Code;
    }
    

    private void IndicatorSearch()
    {
      // Returns without clearing when no indicator is chosen, or when no value is set and "any
      // type" is selected; with no value and a specific type the search runs but every value test
      // fails, so nothing is found.
      if (SelectedIndicator == null || (!SelectedValue.HasValue && (SelectedItemType?.IsAnyType ?? false))) return; 
      
      _items.Clear();
      SelectedObject = null;

      var scene = IoC.Scene;

      if (_selectedObjectTypeName == "Ribs")
      {
        // The cast matches the list because PopulateIndicators filled it from the same family
        // name.
        var indicator = (IRibIndicator)SelectedIndicator;
        // Indicator values that are not a double become null through "as" and are excluded.
        foreach (var rib in scene.Ribs().Where(r => IndicatorValueIsFilterVisible(indicator, indicator.Value(r) as double?)).OrderBy(r => r.DisplayName))
          _items.Add(new FoundObjectVM(rib));
      }
      else if (_selectedObjectTypeName == "RibItems")
      {
        var indicator = (IRibItemIndicator)SelectedIndicator;
        // Rib items pass three filters in order: the indicator must apply to the item, the item
        // must match the selected type, then its value must pass the comparison.
        foreach (var ribItem in scene.VisibleRibItems().Where(indicator.IsApplicable).Where(i =>  RibItemTypeIsFilterVisible(i)).Where(i => IndicatorValueIsFilterVisible(indicator, indicator.Value(i) as double?)).OrderBy(i => i.DisplayName))
          _items.Add(new FoundObjectVM(ribItem));
      }
      else if (_selectedObjectTypeName == "RibEndNodes")
      {
        var indicator = (IRibEndNodeIndicator)SelectedIndicator;  
        foreach (var ribEndNode in scene.RibEndNodes().Where(n => IndicatorValueIsFilterVisible(indicator, indicator.Value(n) as double?)).OrderBy(i => i.DisplayName))
          _items.Add(new FoundObjectVM(ribEndNode));
      }

      NothingWasFound = _items.Count == 0;
      _searchWasMade = true;
    }

    #endregion


    #region Queries

    /// <summary>
    /// Queries are sorted by CategoryOrderIndex, then DisplayName, and each wrapper is given this
    /// panel.
    /// </summary>
    private void PopulateSearchQueries()
    {
      _queries.Clear();
      _queries.AddRange(IoC.Default.GetAll<ISearchQuery>().OrderBy(q => q.CategoryOrderIndex).ThenBy(q => q.DisplayName).Select(q => new SearchQueryVM(q, this)));
    }

    #endregion


    #region Item Types

    public System.Collections.ObjectModel.ReadOnlyObservableCollection<RibItemTypeVM> ItemTypes
    {
      get { return new System.Collections.ObjectModel.ReadOnlyObservableCollection<RibItemTypeVM>(_itemTypes); }
    }

    public RibItemTypeVM SelectedItemType { get; set; }

    private void PopulateItemTypes()
    {
      _itemTypes.Clear();
      // First entry is the "any type" choice with code -1, an empty name and no icon, selected by
      // default.
      RibItemTypeVM anyType = new RibItemTypeVM(-1, "", null);
      _itemTypes.Add(anyType);
      SelectedItemType = anyType;

      // The real item types follow the "any type" entry in DisplayName order.
      var itemTemplates = IoC.RibItemTemplates.Templates.OrderBy(t => t.DisplayName).ToList();
      foreach (var template in itemTemplates)
        _itemTypes.Add(new RibItemTypeVM(template.Code, template.DisplayName, template.IconSource));
    }

    #endregion
  
  }
}
