namespace BRASAREX.DrawThroughInstallation
{
    using System;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Представление выработки контура рециркуляции.
    /// Содержит команды удаления и подсветки выработки.
    /// </summary>
    internal class ContourQRibVM : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Parent panel that deletion is handed to; it is not null-checked, so Delete needs one to
        /// have been given.
        /// </summary>
        private DrawThroughPanelVM _parentVM;

        private RelayCommand _deleteCommand;

        private RelayCommand _highlightCommand;

        private RelayCommand _unhighlightCommand;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор ContourQRibVM
        /// </summary>
        /// <param name="rib">Выработка.</param>
        /// <param name="parentVM">Родительская модель представления.</param>
        public ContourQRibVM(IRib rib, DrawThroughPanelVM parentVM)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // A rib is required because DisplayName and the highlight commands read it with no
            // null check.
            this.Rib = rib;
            this._parentVM = parentVM;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Выработка
        /// </summary>
        public IRib Rib { get; private set; }

        /// <summary>
        /// Ленивое создание команды для удаления Rib:
        /// </summary>
        public ICommand DeleteCommand => this._deleteCommand ?? (this._deleteCommand = new RelayCommand(args => this.Delete()));

        /// <summary>
        /// Ленивое создание команды для подсветки Rib:
        /// </summary>
        public ICommand HighlightCommand =>
            this._highlightCommand ?? (this._highlightCommand = new RelayCommand(args => this.Highlight()));

        /// <summary>
        /// Ленивое создание команды для развыделния Rib:
        /// </summary>
        public ICommand UnhighlightCommand =>
            this._unhighlightCommand ?? (this._unhighlightCommand = new RelayCommand(args => this.Unhighlight()));

        /// <summary>
        /// Получение названия Rib:
        /// </summary>
        public string DisplayName
        {
            get
            {
                var name = this.Rib.DisplayName;
                if (string.IsNullOrEmpty(name))
                {
                    // Unnamed airways fall back to a label built from their numeric id, so the
                    // list never shows an empty entry.
                    name = $@"Выработка {this.Rib.Id.ToInt()}";
                }

                return name;
            }
        }

        #endregion

        #region Privat Methods

        private void Delete()
        {
            // Removal goes through the parent so that the confirmation, the item's stored contour
            // and the list are all updated together.
            this._parentVM.RemoveRibConnection(this);
        }

        private void Highlight()
        {
            this.Rib.IsHighlighted = true;
            // Render is called after the flag changes so the highlight appears at once.
            this.Rib.Render(false);
        }

        private void Unhighlight()
        {
            this.Rib.IsHighlighted = false;
            this.Rib.Render(false);
        }

        #endregion
    }
}
