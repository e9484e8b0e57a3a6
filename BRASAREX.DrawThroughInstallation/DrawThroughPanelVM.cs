/*
 * Keeps a list of the rooms' recirculation-contour airways, built from the rib identifiers stored
 * on the edited scene item and resolved through the scene. Each row model calls
 * RemoveRibConnection on this panel, which asks the user first, then updates the item's stored
 * identifiers and rebuilds the list. AddNewRibConnection writes to the item and appends a row, so
 * the item's identifier list stays the source the list is rebuilt from.
 */
namespace BRASAREX.DrawThroughInstallation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ViewModel для рабочей области
    /// </summary>
    internal class DrawThroughPanelVM : ViewModelBase
    {
        #region Construktor and Destruktor
        /// <summary>
        /// Конструктор VM рабочей области
        /// </summary>
        /// <param name="editedRibItem">Редактируемый объект сцены</param>
        public DrawThroughPanelVM(IRibItem editedRibItem)
        {
            if (editedRibItem == null)
            {
                throw new ArgumentNullException(nameof(editedRibItem));
            }

            this.EditedRibItem = editedRibItem;

            // Runs only after EditedRibItem is set, because filling reads the contour identifiers
            // from it.
            this.PopulateRibs();
        }

        #endregion

        #region Explicit Properties
        /// <summary>
        /// Получение ссылки на объект сцены
        /// </summary>
        public IRibItem EditedRibItem { get; private set; }

        #endregion

        #region Private Fields
        /// <summary>
        /// Коллекция выработок контура рециркуляции
        /// </summary>
        private readonly SmartCollection<ContourQRibVM> _ribs = new SmartCollection<ContourQRibVM>();

        #endregion

        #region Explicit Properties
        /// <summary>
        /// ReadOnly версия _ribs для привязки
        /// </summary>
        public ReadOnlyObservableCollection<ContourQRibVM> Ribs =>
            new ReadOnlyObservableCollection<ContourQRibVM>(this._ribs);

        #endregion

        #region Privat Helpers
        /// <summary>
        /// Заполняет коллекцию выработками контура рециркуляции, упорядоченными по имени
        /// </summary>
        private void PopulateRibs()
        {
            // Clearing first makes each call a full rebuild rather than an append, so repeated
            // calls never duplicate rows.
            this._ribs.Clear();
            var ribList = new List<ContourQRibVM>();
            foreach (var ribId in this.EditedRibItem.RecirculationContourRibIds())
            {
                var rib = IoC.Scene.Rib(ribId);

                // Identifiers for which the scene returns no airway are skipped silently and get
                // no row.
                if (rib != null)

                    ribList.Add(new ContourQRibVM(rib, this));
            }

            // Перед вставкой, отсортируем элементы
            this._ribs.AddRange(ribList.OrderBy(r => r.DisplayName));

        }
        #endregion


        #region Methods

        /// <summary>
        /// Удаление Rib
        /// </summary>
        /// <param name="ribVM">Выбранный для удаления Rib:</param>
        internal void RemoveRibConnection(ContourQRibVM ribVM)
        {
            if (ribVM == null)
            {
                throw new ArgumentNullException(nameof(ribVM));
            }

            var message = string.Format(
                IoC.LanguageIsEnglish
                    ? "Exclude the airway called '{0}' from the calculation of the recirculation factor?"
                    : @"Исключить выработку '{0}' из расчета расхода воздуха на рециркуляционном контуре?",
                ribVM.DisplayName);
            // Any answer other than Yes, including closing the dialog, leaves both the list and
            // the item unchanged.
            if (IoC.MessageBox.ShowAskMessage(message) != MessageBoxResult.Yes)
            {
                return;
            }

            if (this._ribs.Contains(ribVM))
            {
                this._ribs.Remove(ribVM);
            }
            // The identifier is removed from the item whether or not the row was found in the
            // list.
            this.EditedRibItem.RemoveRecirculationContourRibId(ribVM.Rib.Id);
            // Rebuilding from the item afterwards makes the list match the stored identifiers, in
            // sorted order.
            this.PopulateRibs();
        }

        /// <summary>
        /// Добавлениие нового Rib контура циркуляции.
        /// </summary>
        /// <param name="rib">Новый Rib</param>
        internal void AddNewRibConnection(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Duplicates are detected by airway identifier, not by row object, so a second row for
            // the same airway is never added.
            if (this._ribs.Any(r => r.Rib.Id == rib.Id))
            {
                return;
            }

            this.EditedRibItem.AddRecirculationContourRibId(rib.Id);
            // The new row goes at the end, not in name order, until the next rebuild sorts the
            // list.
            this._ribs.Add(new ContourQRibVM(rib, this));
        }

        #endregion

    }
}
