namespace BRASAREX.WelmeRen.Common
{
	using System;
    using BRASAREX;

    /// <summary>
    /// Класс, представляющий элемент словаря.
    /// </summary>
    internal class DictionaryElementVM : ViewModelBase
    {
        #region Поля

        /// <summary>
        /// ViewModel словаря - главное окно для данного элемента.
        /// </summary>
        private ElementDictionaryFormVM _parentVM;

        /// <summary>
        /// Данное поле устанавливают окна, использующие данный класс, для реализации поведения окна.
        /// </summary>
        private bool _isSelected;
        #endregion

        #region Конструктор

        /// <summary>
        /// Создать объект с переданными параметрами data.
        /// </summary>
        public DictionaryElementVM(DictionaryElementDto element, ElementDictionaryFormVM parentVM)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (parentVM == null)
            {
                throw new ArgumentNullException("parentVM");
            }

            this.Element = element;
            this._parentVM = parentVM;
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Отображаемый элемент словаря.
        /// </summary>
        public DictionaryElementDto Element { get; private set; }

        /// <summary>
        /// Имя отображаемого элемента.
        /// </summary>
        public string DisplayName
        {
            get { return this.Element.DisplayName; }
        }
        
        /// <summary>
        /// Значение отображаемого элемента.
        /// </summary>
        public string Value
        {
            get
            {
                var fmt = this._parentVM.Formatter;
                // The raw value is passed to the formatter; only the displayed text changes, while
                // the selection result keeps Element.Value.
                return fmt == null ? this.Element.Value : fmt.Format(this.Element.Value);
            }
        }
        
        /// <summary>
        /// True, если данный элемент словаря был выбран.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                if (this._isSelected == value)
                {
                    return;
                }
                
                this._isSelected = value;
                // The parent is notified before this element raises its own change, so in single
                // mode the other boxes are already cleared.
                this._parentVM.CheckElementSelection(this);
                this.RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Признак необходимости отображения (в словаре) значения элемента (value attribute).
        /// </summary>
        public bool DisplayElementValues
        {
            get
            {
                return this._parentVM.DisplayElementValues;
            }
        }
        #endregion
    }
}
