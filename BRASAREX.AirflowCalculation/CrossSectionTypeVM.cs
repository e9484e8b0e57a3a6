/*
 * Wraps one cross-section type for a row of the types grid, converting area bounds between
 * internal and display units through IoC on every read and write. A row built without a type is
 * the placeholder new-item row, and its editing columns are hidden. Setting the placeholder's Name
 * creates a type, registers it with RibTypeService.Default and raises NewTypeWasCreated, so the
 * parent form adds a fresh placeholder. Deletion is handed back to the parent view model, which
 * asks for confirmation and removes the row.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
    // Класс ViewModel, описывающий тип поперечного сечения
    internal class CrossSectionTypeVM : ViewModelBase
    {
        private CrossSectionType _crossSectionType;
        /// <summary>
        /// Owner list; Delete hands this row to it.
        /// </summary>
        private readonly CrossSectionTypesFormVM _parentVM;
        private RelayCommand _deleteCommand;


        /// <summary>
        /// Passing no type makes this row the placeholder.
        /// </summary>
        public CrossSectionTypeVM(CrossSectionTypesFormVM parentVM, CrossSectionType crossSectionType = null)
        {
            _parentVM = parentVM;
            _crossSectionType = crossSectionType;
        }


        // Отвечает за удаление типа поперечного сечения
        public ICommand DeleteCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _deleteCommand ?? (_deleteCommand =
                           new RelayCommand(args =>
                           {
                               Delete();
                           }));
            }
        }

        // Данные типа поперечного сечения
        public CrossSectionType CrossSectionType
        {
            get
            {
                return _crossSectionType;
            }
            internal set
            {
                // Null is ignored, so a row that holds a type never goes back to the placeholder
                // state.
                if (value == null) return;
                _crossSectionType = value;
            }
        }

        // Имя типа; задание имени фиктивному элементу создает новый тип сечения
        public string Name
        {
            get
            {
                return _crossSectionType != null ? _crossSectionType.Name : string.Empty;
            }
            set
            {
                // Blank or whitespace-only names are dropped, so the placeholder becomes a real
                // type only once the user enters visible text.
                if (string.IsNullOrWhiteSpace(value)) return;

                if (_crossSectionType == null)
                {
                    CreateNewCrossSectionType();
                }

                if (_crossSectionType != null)
                {
                    // Only leading spaces are removed, so "  Arch " is stored as "Arch ".
                    _crossSectionType.Name = value.TrimStart();
                }
            }
        }

        // Отношение периметра выработки к корню из ее площади
        public double PerimeterToAreaRatio
        {
            get
            {
                return _crossSectionType != null ? _crossSectionType.PerimeterToAreaRatio : 0;
            }
            set
            {
                // Placeholder rows ignore edits, and the getter reports 0 for them.
                if (_crossSectionType == null) return;
                _crossSectionType.PerimeterToAreaRatio = value;
                this.RaisePropertyChanged("PerimeterToAreaRatio");
            }
        }

        // Минимально допустимая площадь сечения
        public double? MinCrossArea
        {
            get
            {
                return _crossSectionType != null
                    ? IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, _crossSectionType.MinCrossArea)
                    : null;
            }
            set
            {
                if (_crossSectionType == null) return;

                // The entered value is in the display unit and is stored converted to the internal
                // unit; the getter converts it back.
                _crossSectionType.MinCrossArea = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value);

                // Both bounds are announced, so bindings on either one re-read after a change to
                // the other.
                this.RaisePropertyChanged("MinCrossArea");
                this.RaisePropertyChanged("MaxCrossArea");
            }
        }

        public string CrossAreaUnit
        {
            get
            {
                return IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            }
        }

        public int CrossAreaDigitsAfterComma
        {
            get
            {
                var numFormatting = IoC.QuantityService.QuantityFormatting(RibCrossAreaQuantity.IdValue);
                // With no formatting registered for the quantity, zero decimal places are used.
                if (numFormatting == null) return 0;

                return numFormatting.DigitsAfterCommaForDisplay;
            }
        }

        // Максимально допустимая площадь сечения
        public double? MaxCrossArea
        {
            get
            {
                return _crossSectionType != null
                    ? IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, _crossSectionType.MaxCrossArea)
                    : null;
            }
            set
            {
                if (_crossSectionType == null) return;

                _crossSectionType.MaxCrossArea = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value);

                this.RaisePropertyChanged("MinCrossArea");
                this.RaisePropertyChanged("MaxCrossArea");
            }
        }

        // Возвращает видимость колонок, необходимых для изменения типов сечений, видимыми только в том случае, если тип выработки был создан,
        // иначе, если показывается фиктивный элемент, который нужен для создания новых типов - колонки для его редактирования должны быть скрыты
        public Visibility EditElementsVisibility
        {
            get
            {
                // Hidden rather than Collapsed, so the placeholder's cells still take up layout
                // space.
                return _crossSectionType != null ? Visibility.Visible : Visibility.Hidden;
            }
        }


        // Создание нового типа сечения на основании введенных пользователем данных
        private void CreateNewCrossSectionType()
        {
            _crossSectionType = new CrossSectionType();
            // The type is registered before any handler runs, so it is already in the service when
            // the parent reacts.
            RibTypeService.Default.AddCrossSectionType(_crossSectionType);

            this.RaisePropertyChanged("EditElementsVisibility");
            this.RaisePropertyChanged("PerimeterToAreaRatio");

            // The parent appends a new placeholder here; this row stays where it is as a normal
            // row.
            NewTypeWasCreated?.Invoke(this, EventArgs.Empty);
        }

        // Вызов процедуры, отвечающей за удаление типа поперечного сечения
        private void Delete()
        {
            _parentVM.DeleteCrossSectionType(this);
        }

        // Обновление отображаемых данных о типе
        internal void Refresh()
        {
            // Only Name and the ratio are announced; the area bindings are not refreshed here.
            this.RaisePropertyChanged("Name");
            this.RaisePropertyChanged("PerimeterToAreaRatio");
        }


        public event EventHandler NewTypeWasCreated;
    }
}
