namespace BRASAREX.WelmeRen.Common
{
	using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Ninject;
    using BRASAREX;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ViewModel для окна со словарем.
    /// </summary>
    internal class ElementDictionaryFormVM : ViewModelBase
	{
        #region Поля
        #region Объекты параметров приложения Settings

        /// <summary>
        /// Текущий язык.
        /// </summary>
        private string _currentLanguage = ShellOptions.Default.CurrentDictionaryLanguage;
        #endregion

        #region Коллекции

        /// <summary>
        /// Коллекция всех доступных элементов словаря.
        /// </summary>
        private readonly SmartCollection<DictionaryElementVM> _elements = new SmartCollection<DictionaryElementVM>();

        /// <summary>
        /// Список категорий для словаря. Данный список будет заполнен при первом вызове метода PopulateElements.
        /// </summary>
        private readonly List<DictionaryCategoryDto> _categories = new List<DictionaryCategoryDto>();
        #endregion

        #region Прочие поля

        /// <summary>
        /// Категория "All" для словаря.
        /// </summary>
        private DictionaryCategoryVM _allElementsCategory;
        
        /// <summary>
        /// Выбранная категория для словаря.
        /// </summary>
        private DictionaryCategoryVM _selectedCategory;

        /// <summary>
        /// True, если поле с выбором категории какой-либо из категорий (веток) для словаря развернуто.
        /// </summary>
        private bool _categoryTreeIsOpen;

        /// <summary>
        /// Значение True, если в элементах словаря есть отфильтрованные.
        /// Отфильтрованные элементы - это элементы, не попавшие (не прошедшие условие фильтрации) в общий список из словаря,
        /// а для формирования данного списка будет использоваться общий список из словаря.
        /// </summary>
        private bool _elementsAreTruncated;

        /// <summary>
        /// True, если список элементов словаря отфильтрован
        /// </summary>
        private bool _elementsAreFiltered;
        
        /// <summary>
        /// Значение фильтра для элементов словаря.
        /// </summary>
        private string _filterValue;
        
        /// <summary>
        /// Сервис работы со словарями.
        /// </summary>
        private IElementDictionaryService _dictionaryService;
        #endregion

        #region Команды

        /// <summary>
        /// Применить выбор элемента словаря.
        /// </summary>
        private RelayCommand _selectCommand;

        /// <summary>
        /// Комманда для фильтрации элементов словаря.
        /// </summary>
        private RelayCommand _filterCommand;
        #endregion
        #endregion

        #region Конструктор

        public ElementDictionaryFormVM(Guid dictionaryId, string licenseKeyStr, bool canSelectMultipleElements, bool displayElementValues, 
            IDictionaryElementValueFormatter formatter)
        {
            if (licenseKeyStr == null)
            {
                throw new ArgumentNullException("licenseKeyStr");
            }

            this.TargetDictionaryId = dictionaryId;
            this.LicenseKeyStr = licenseKeyStr;
            this.CanSelectMultipleElements = canSelectMultipleElements;
            this.DisplayElementValues = displayElementValues;
            this.Formatter = formatter;
            // A category with no DTO stands for "all"; it is the single root of the category tree.
            this._allElementsCategory = new DictionaryCategoryVM(null, this);
        }
        #endregion

        #region Свойства
        #region Command

        /// <summary>
        /// Команда, применяющая выбор отмеченного элемента словаря.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                // Can execute only while at least one visible element is checked;
                // CheckElementSelection refreshes this.
                return this._selectCommand ?? (this._selectCommand = new RelayCommand(args => this.SelectedElements.Any(), args =>
                {
                    this.SelectElements();
                }));
            }
        }

        /// <summary>
        /// Команда для фильтрации элементов словаря.
        /// </summary>
        public ICommand FilterCommand
        {
            get
            {
                // Runs on Enter; an empty filter still counts as a filtered search.
                return this._filterCommand ?? (this._filterCommand = new RelayCommand((args) =>
                {
                    this.FilterElements();
                }));
            }
        }

        /// <summary>
        /// Сервис для работы со словарями.
        /// </summary>
        private IElementDictionaryService DictionaryService
        {
            // Resolved lazily. If no service is registered this stays null and is looked up again
            // on each access.
            get { return this._dictionaryService ?? (this._dictionaryService = IoC.Default.TryGet<IElementDictionaryService>()); }
        }
        #endregion

        #region Прочие свойства

        /// <summary>
        /// Значение фильтра для фильтрации элементов словаря.
        /// </summary>
        public string FilterValue
        {
            get { return this._filterValue; }
            set
            {
                // Null from the binding is ignored, so the filter is never reset to null by the
                // UI.
                if (value == null)
                {
                    return;
                }

                if (this._filterValue == value)
                {
                    return;
                }

                this._filterValue = value;

                // Если список был отфильтрован и фильтр стал пустым, то нужно отменить фильтрацию и показать все элементы словаря.
                if (this._elementsAreFiltered && String.IsNullOrEmpty(this._filterValue))
                {
                    this.ClearFilter();
                }

                this.RaisePropertyChanged("FilterValue");
            }
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Коллекция видимых элементов словаря.
        /// </summary>
        public ReadOnlyObservableCollection<DictionaryElementVM> Elements
        {
            // A new wrapper on each read still tracks the same underlying collection.
            get { return new ReadOnlyObservableCollection<DictionaryElementVM>(this._elements); }
        }
        
        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Коллекция выбранных видимых элементов словаря.
        /// </summary>
        public IEnumerable<DictionaryElementDto> SelectedElements
        {
            // Only visible elements count; a reload or filter drops earlier selections.
            get { return this._elements.Where(e => e.IsSelected).Select(e => e.Element); }
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Список категорий для данного словаря. Данный список формируется после первого обращения к методу PopulateElements,
        /// если при обращении к нему был установлен параметр getCategories = true.
        /// </summary>
        public IEnumerable<DictionaryCategoryDto> Categories
        {
            get { return this._categories.AsReadOnly(); }
        }
        
        //-------------------------------------------------------------------------

        /// <summary>
        /// Коллекция содержащая категорию All.
        /// </summary>
        public ReadOnlyObservableCollection<DictionaryCategoryVM> TopCategories
        {
            // Built on each read, so the tree always has exactly one root, the "all" category.
            get { return new ReadOnlyObservableCollection<DictionaryCategoryVM>(new SmartCollection<DictionaryCategoryVM> { this._allElementsCategory }); }
        }

        /// <summary>
        /// Если данное свойство равно True, то открытое поле выбора категорий.
        /// </summary>
        public bool CategoryTreeIsOpen
        {
            get { return this._categoryTreeIsOpen; }
            set
            {
                if (this._categoryTreeIsOpen == value)
                {
                    return;
                }

                this._categoryTreeIsOpen = value;
                this.RaisePropertyChanged("CategoryTreeIsOpen");
            }
        }
        
        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Текст для отображения выбранной категории словаря. Если категория не выбрана, возвращается текст "Все категории".
        /// </summary>
        public string SelectedCategoryDisplayName
        {
            get
            {
                if (this._selectedCategory != null)
                {
                    return this._selectedCategory.DisplayName;
                }

                // Follows the UI language, not the dictionary language chosen in this window.
                return IoC.LanguageIsEnglish ? "All categories" : "Все категории";
            }
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// True, если в текущем элементах словаря есть отфильтрованные.
        /// Отфильтрованные элементы - это элементы, не попавшие (не прошедшие условие фильтрации) в общий список из словаря,
        /// а для формирования данного списка будет использоваться общий список из словаря.
        /// </summary>
        public bool ElementsAreTruncated
        {
            get { return this._elementsAreTruncated; }
            set
            {
                // No equality check; it always raises, so the truncation message refreshes after
                // every load.
                this._elementsAreTruncated = value;
                this.RaisePropertyChanged("ElementsAreTruncated");
                this.RaisePropertyChanged("ElementTruncationMessageVisibility");
            }
        }

        /// <summary>
        /// Видимость поля с сообщением о том, что возможно не все элементы словаря отображаются.
        /// </summary>
        public Visibility ElementTruncationMessageVisibility
        {
            get
            {
                if (!this._elementsAreTruncated)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        
        //-------------------------------------------------------------------------
        #endregion

        #region Доступные свойства после вызова конструктора

        /// <summary>
        /// Id словаря, из которого выбираются элементы.
        /// </summary>
        public Guid TargetDictionaryId { get; private set; }

        /// <summary>
        /// Текстовый ключ лицензии.
        /// </summary>
        public string LicenseKeyStr { get; private set; }

        /// <summary>
        /// Если значение данного свойства равно True, то имеется возможность выбора нескольких элементов.
        /// </summary>
        public bool CanSelectMultipleElements { get; private set; }

        /// <summary>
        /// Выводятся ли в форме значения элементов.
        /// </summary>
        public bool DisplayElementValues { get; private set; }

        /// <summary>
        /// Форматер значений элементов.
        /// </summary>
        public IDictionaryElementValueFormatter Formatter { get; private set; }
        #endregion

        #region Доступные свойства от получения данных

        /// <summary>
        /// Ширина для колонки с именами элементов словаря.
        /// </summary>
        public GridLength ElementNameColumnWidth
        {
            get
            {
                return new GridLength(1.0, this.DisplayElementValues ? GridUnitType.Auto : GridUnitType.Star);
            }
        }
        #endregion
        #endregion

        #region Методы

        /// <summary>
        /// Метод вызывается каждый раз, когда отображенный элемент словаря меняет состояние выбора.
        /// </summary>
        internal void CheckElementSelection(DictionaryElementVM sourceElement = null)
        {
            // With null, as after a reload, only notifications are raised.
            if (sourceElement != null)
            {
                if (!this.CanSelectMultipleElements)
                {
                    // In single-selection mode, checking one element unchecks all the others.
                    // Unchecking causes nested calls, which find nothing else checked.
                    if (sourceElement.IsSelected)
                    {
                        for (int i = 0; i < this._elements.Count; i++)
                        {
                            var e = this._elements[i];
                            if (e != sourceElement)
                            {
                                e.IsSelected = false;
                            }
                        }
                    }
                }
            }

            this.RaisePropertyChanged("AllElementsAreSelected");
            ((RelayCommand)this.SelectCommand).RefreshCanExecute();
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Данное свойство отвечает за состояние ToogleButton_Select_All.
        /// Значение false, если все элементы в данный момент не выбраны и true, если все элементы выбраны.
        /// Если сама кнопка перешла в состояние IsThreeState = true, значит среди элементов есть как выбранные, так и невыбранные.
        /// </summary>
        public bool? AllElementsAreSelected
        {
            get
            {
                // An empty list reads as "none selected", so the three-state box never shows the
                // indeterminate state with no items.
                if (this._elements.Count == 0)
                {
                    return false;
                }

                if (this._elements.All(e => e.IsSelected))
                {
                    return true;
                }

                if (this._elements.All(e => !e.IsSelected))
                {
                    return false;
                }

                return null;
            }
            set
            {
                // The indeterminate state from the box is ignored; only true or false are applied
                // to every element.
                if (!value.HasValue)
                {
                    return;
                }

                for (int i = 0; i < this._elements.Count; i++)
                {
                    // Each assignment calls CheckElementSelection with that element; in single
                    // mode, setting true leaves only the last element checked.
                    this._elements[i].IsSelected = value.Value;
                }

                this.RaisePropertyChanged("AllElementsAreSelected");
            }
        }
        
        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Применяет выбор в данный момент отмеченных элементов и закрывает окно.
        /// </summary>
        private void SelectElements()
        {
            if (!this.SelectedElements.Any())
            {
                return;
            }

            if (this.ElementsWereSelected != null)
            {
                this.ElementsWereSelected(this, EventArgs.Empty);
            }
        }
        #region Event ElementsWereSelected

        /// <summary>
        /// Данное событие вызывается, когда выбрали один или несколько элементов словаря.
        /// </summary>
        public event EventHandler ElementsWereSelected;
        #endregion

        //-------------------------------------------------------------------------

        /// <summary>
        /// Фильтровать элементы выпадающего списка.
        /// </summary>
        private void FilterElements()
        {
            // Clearing to empty goes through ClearFilter instead.
            this._elementsAreFiltered = true;
            this.PopulateElements(false);
        }

        /// <summary>
        /// Отменить фильтр элементов выпадающего списка.
        /// </summary>
        private void ClearFilter()
        {
            this.FilterValue = "";
            this._elementsAreFiltered = false;
            this.PopulateElements(false);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Показать сообщение об ошибке.
        /// </summary>
        private void ShowErrorMessage(string messageStr)
        {
            if (IoC.MessageBox == null)
            {
                return;
            }

            IoC.MessageBox.ShowError(messageStr);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Заполнить коллекцию элементами из списка.
        /// Если параметр getCategories равен false, то будут заполнены только элементы списка.
        /// Если getCategories равен true, то будут загружены как элементы списка, так и свойство _categories.
        /// </summary>
        public bool PopulateElements(bool getCategories = false)
        {
            if (this.DictionaryService == null)
            {
                return false;
            }

            // Stays null when the REST path produces no model or the service returns nothing,
            // which counts as a failed load.
            DictionaryResponseBodyDto dictResp = null;

            // Dictionaries mapped to a REST key take a separate path that ignores the filter text
            // and the license key.
            string restApiDictionaryKeyStr = RestApiDictionariesKeyMap.GetDictionaryKeyForRestApi(this.TargetDictionaryId);

            if (!String.IsNullOrEmpty(restApiDictionaryKeyStr))
            {
                var restApiDictResp = this.DictionaryService.RequestDictionaryFromRestApi(restApiDictionaryKeyStr, this._currentLanguage);

                // The category filter is passed to the model mapping rather than to the request.
                dictResp = RestApiDictionariesKeyMap.GetDictionaryModel(this.TargetDictionaryId,
                        restApiDictResp, this._selectedCategory?.Category?.Id).XmlModel;
            }
            else
            {
                var dictionaryRequestBody =
                    new DictionaryRequestBodyDto
                        {
                            DictionaryId = this.TargetDictionaryId,
                            SearchFilter = this.FilterValue,
                            LicenseKeyStr = this.LicenseKeyStr,
                            ReadElements = true,
                            ReadCategories = getCategories,
                            Language = this._currentLanguage
                        };

                // The "all" category has no DTO, so no CategoryId is sent for it.
                if (this._selectedCategory != null && this._selectedCategory.Category != null)
                {
                    dictionaryRequestBody.CategoryId = this._selectedCategory.Category.Id;
                }

                dictResp = this.DictionaryService.RequestDictionary(dictionaryRequestBody);
            }
            if (dictResp == null)
            {
                return false;
            }

            // Any non-zero code shows the server message and leaves the current list untouched.
            if (dictResp.ErrorCode != 0)
            {
                this.ShowErrorMessage(dictResp.ErrorMessage);
                return false;
            }

            // Change notifications are suspended so the bound list gets one reset instead of one
            // event for each element.
            this._elements.SuspendCollectionChangeNotification();
            this._elements.Clear();
            this._elements.AddRange(dictResp.Elements.Select(e => new DictionaryElementVM(e, this)));
            this.ElementsAreTruncated = dictResp.IsTruncated;
            this._elements.ResumeCollectionChangeNotification();
            this._elements.RaiseCollectionChangedEvent();
            // After a reload nothing is checked, so the select-all box and the Select command are
            // refreshed.
            this.CheckElementSelection();

            if (getCategories)
            {
                this._categories.Clear();
                this._categories.AddRange(dictResp.Categories);
                // Categories are replaced only on category loads, meaning the first load and
                // language switches.
                this._allElementsCategory.Refresh();
            }

            return true;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Выбрать категорию для словаря. В качестве выбранного словаря будет установлена ссылка на <paramref name="sourceCategoryVM"/>.
        /// </summary>
        internal void SelectCategory(DictionaryCategoryVM sourceCategoryVM)
        {
            if (sourceCategoryVM == null)
            {
                throw new ArgumentNullException("sourceCategoryVM");
            }

            // The popup is closed first so the list reloads with the tree already hidden.
            this.CategoryTreeIsOpen = false;
            this._allElementsCategory.UnselectAll(sourceCategoryVM);
            this._selectedCategory = sourceCategoryVM;
            this.RaisePropertyChanged("SelectedCategoryDisplayName");
            this.PopulateElements(false);
        }
        #endregion

        #region Language

        /// <summary>
        /// Английский.
        /// </summary>
        public bool UseEnglish 
        { 
            get { return this._currentLanguage == "en"; }
            // Only a true write switches the language. WPF radio buttons write false to the
            // unchecked one, and that write is ignored, so both setters must stay
            // symmetric.
            set
            {
                if (!value)
                {
                    return;
                }

                this._currentLanguage = "en";
                ShellOptions.Default.CurrentDictionaryLanguage = this._currentLanguage;
                ShellOptions.Default.Save();
                // Categories differ between languages, so the choice goes back to "all" and
                // categories are reloaded.
                this._selectedCategory = null;
                this.RaisePropertyChanged("SelectedCategoryDisplayName");
                this.PopulateElements(true);
                this.RaisePropertyChanged("UseEnglish");
                this.RaisePropertyChanged("UseRussian");
            }
        }

        /// <summary>
        /// Русский.
        /// </summary>
        public bool UseRussian 
        { 
            get { return this._currentLanguage == "ru"; }
            set
            {
                if (!value)
                {
                    return;
                }

                this._currentLanguage = "ru";
                ShellOptions.Default.CurrentDictionaryLanguage = this._currentLanguage;
                ShellOptions.Default.Save();
                this._selectedCategory = null;
                this.RaisePropertyChanged("SelectedCategoryDisplayName");
                this.PopulateElements(true);
                this.RaisePropertyChanged("UseEnglish");
                this.RaisePropertyChanged("UseRussian");
            }
        }
        #endregion
    }
}
