/*
 * A singleton WPF dialog gathers settings for numbering visual objects: which category of objects
 * to take (all, visible or selected), which object type, whether to continue the existing
 * numbering or start anew, and a start number for each type. Callers read the choices through the
 * public properties, and OperationIsCancelled tells whether OK or Cancel was pressed last. Every
 * way of leaving the window only hides it, so the one instance and its control values stay from
 * one use to the next. Two selection handlers keep the start-number boxes in step: the numbering
 * method switches their enablement, and the object type shows exactly one of them. A companion
 * text module supplies Russian or English captions keyed by fixed GUIDs.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX.WelmeRen.Core.Services;

using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Форма для нумерации/перенумерации объектов
    /// </summary>
    internal partial class SetObjectNumbersForm : Window
    {
        /// <summary>
        /// Экземпляр формы
        /// </summary>
        public static SetObjectNumbersForm Default { get; } = _default ?? (_default = new SetObjectNumbersForm());
        private static SetObjectNumbersForm _default;

        /// <summary>
        /// The constructor is private, so Default is the only instance.
        /// </summary>
        private SetObjectNumbersForm()
        {
            InitializeComponent();

            // The handlers are subscribed only after InitializeComponent, because the combo boxes
            // exist only from then on.
            _cbNumberingMethod.SelectionChanged += CbNumberingMethodChanged;
            _cbObjectType.SelectionChanged += CbObjectTypeChanged;

            // Both handlers are called once by hand, with null event args, so that enablement and
            // visibility match the selections set in XAML before the user changes anything;
            // neither handler reads its arguments.
            CbNumberingMethodChanged(this, null);
            CbObjectTypeChanged(this, null);
        }

        /// <summary>
        /// Категория объектов
        /// </summary>
        public ObjectCategories Category
        {
            get
            {
                // The index order must match the ComboBoxItem order in XAML: All, Visible,
                // Selected. Any other index falls back to All.
                switch (_cbCategory.SelectedIndex)
                {
                    case 0:
                        return ObjectCategories.All;
                    case 1:
                        return ObjectCategories.VisibleOnly;
                    case 2:
                        return ObjectCategories.SelectedOnly;
                    default:
                        return ObjectCategories.All;
                }
            }
        }

        /// <summary>
        /// Начать с номера
        /// </summary>
        public int StartNumberAirways
        {
            // An empty box or a value that fails validation falls back to 1; for example, a
            // cleared box yields 1. Otherwise the value is cast to int, and it is returned even
            // while the box is disabled.
            get
            {
                if (!_tbStartNumberAirways.SelectedValue.HasValue || !_tbStartNumberAirways.SelectedValueIsValid())
                {
                    return 1;
                }
                return (int)_tbStartNumberAirways.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Начать с номера
        /// </summary>
        public int StartNumberNodes
        {
            // This uses the same fallback to 1 for an empty or invalid nodes box.
            get
            {
                if (!_tbStartNumberNodes.SelectedValue.HasValue || !_tbStartNumberNodes.SelectedValueIsValid())
                {
                    return 1;
                }
                return (int)_tbStartNumberNodes.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Начать с номера
        /// </summary>
        public int StartNumberPositions
        {
            // This uses the same fallback to 1 for an empty or invalid positions box.
            get
            {
                if (!_tbStartNumberPositions.SelectedValue.HasValue || !_tbStartNumberPositions.SelectedValueIsValid())
                {
                    return 1;
                }
                return (int)_tbStartNumberPositions.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Начать с номера
        /// </summary>
        public int StartNumberStations
        {
            // This uses the same fallback to 1 for an empty or invalid measuring-stations box.
            get
            {
                if (!_tbStartNumberMeasuringStation.SelectedValue.HasValue || !_tbStartNumberMeasuringStation.SelectedValueIsValid())
                {
                    return 1;
                }
                return (int)_tbStartNumberMeasuringStation.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Продолжить нумерацию от существующих объектов
        /// </summary>
        public bool ContinueNumbering
        {
            get
            {
                // Only index 0 means continue; index 1, and -1 when nothing is selected, both read
                // as false.
                return _cbNumberingMethod.SelectedIndex == 0;
            }
            set
            {
                // True selects index 0 and false selects index 1; when the index actually changes,
                // SelectionChanged fires and CbNumberingMethodChanged updates the enablement.
                _cbNumberingMethod.SelectedIndex = value ? 0 : 1;
            }
        }

        /// <summary>
        /// Тип объектов
        /// </summary>
        public VisualObjectTypes ObjectType
        {
            get
            {
                // The selected item must supply a VisualObjectTypes value as its SelectedValue;
                // otherwise the unboxing cast throws.
                return (VisualObjectTypes)_cbObjectType.SelectedValue;
            }
        }

        /// <summary>
        /// Операция отменена
        /// </summary>
        public bool OperationIsCancelled { get; set; }

        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            // OK clears the flag and hides the window rather than closing it, so the same instance
            // can be shown again.
            OperationIsCancelled = false;
            Hide();
        }

        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancel sets the flag and hides the window the same way.
            OperationIsCancelled = true;
            Hide();
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive, because a closed WPF window
            // cannot be shown again and Default would be left unusable; closing this way does not
            // touch OperationIsCancelled.
            e.Cancel = true;
            Hide();
        }

        private void CbNumberingMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            // Continuing numbers from the existing objects, so the start label and all four boxes
            // are disabled; starting anew enables all of them.
            if (ContinueNumbering)
            {
                _tStartNumber.IsEnabled = false;
                _tbStartNumberAirways.IsEnabled = false;
                _tbStartNumberNodes.IsEnabled = false;
                _tbStartNumberPositions.IsEnabled = false;
                _tbStartNumberMeasuringStation.IsEnabled = false;

            }
            else
            {
                _tStartNumber.IsEnabled = true;
                _tbStartNumberAirways.IsEnabled = true;
                _tbStartNumberNodes.IsEnabled = true;
                _tbStartNumberPositions.IsEnabled = true;
                _tbStartNumberMeasuringStation.IsEnabled = true;
            }
        }

        /// <summary>
        /// All four boxes share one grid cell, so exactly one must be visible for the chosen type.
        /// Airways are tagged as VisualObjectTypes.Ribs in XAML.
        /// </summary>
        private void CbObjectTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reading ObjectType applies the cast rule above, and this also holds for the call
            // from the constructor. For example, choosing Positions shows the positions box and
            // collapses the other three.
            switch (ObjectType)
            {
                case VisualObjectTypes.Ribs:
                    _tbStartNumberAirways.Visibility = Visibility.Visible;
                    _tbStartNumberNodes.Visibility = Visibility.Collapsed;
                    _tbStartNumberPositions.Visibility = Visibility.Collapsed;
                    _tbStartNumberMeasuringStation.Visibility = Visibility.Collapsed;
                    break;
                case VisualObjectTypes.EndNodes:
                    _tbStartNumberNodes.Visibility = Visibility.Visible;
                    _tbStartNumberAirways.Visibility = Visibility.Collapsed;
                    _tbStartNumberPositions.Visibility = Visibility.Collapsed;
                    _tbStartNumberMeasuringStation.Visibility = Visibility.Collapsed;
                    break;
                case VisualObjectTypes.Positions:
                    _tbStartNumberPositions.Visibility = Visibility.Visible;
                    _tbStartNumberAirways.Visibility = Visibility.Collapsed;
                    _tbStartNumberNodes.Visibility = Visibility.Collapsed;
                    _tbStartNumberMeasuringStation.Visibility = Visibility.Collapsed;
                    break;
                case VisualObjectTypes.MeasuringStations:
                    _tbStartNumberMeasuringStation.Visibility = Visibility.Visible;
                    _tbStartNumberPositions.Visibility = Visibility.Collapsed;
                    _tbStartNumberAirways.Visibility = Visibility.Collapsed;
                    _tbStartNumberNodes.Visibility = Visibility.Collapsed;
                    break;
                // A type with no matching start box throws here.
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Текст формы
    /// </summary>
    internal class SetObjectNumbersFormText : IUITextModule
    {
        #region Read only fields

        /// <summary>
        /// Each GUID is a fixed key: TextIds yields it and Text matches it to a caption.
        /// </summary>
        public static readonly Guid TitleId = new Guid(0x11a671ae, 0x5466, 0x433f, 0xa4, 0xdf, 0xe7, 0x01, 0x95, 0xf5, 0x1f, 0x45);
        public static readonly Guid NumberingId = new Guid(0x93d5235a, 0xfdf1, 0x4962, 0xa5, 0x41, 0x69, 0x03, 0x9b, 0x6f, 0x7b, 0x3b);
        public static readonly Guid ContinueId = new Guid(0x20dadc95, 0x92ae, 0x463e, 0x87, 0x9e, 0x4b, 0xd4, 0x05, 0xa1, 0x2e, 0x40);
        public static readonly Guid StartAnewId = new Guid(0xf3e63e6e, 0xe2d1, 0x43c1, 0x9d, 0x68, 0x8d, 0x1d, 0xef, 0x7c, 0xab, 0x8a);
        public static readonly Guid ObjectsId = new Guid(0x8f3f0c43, 0xd01d, 0x4cac, 0xbd, 0x2b, 0x22, 0x96, 0x14, 0xe2, 0x8c, 0x93);
        public static readonly Guid AirwaysId = new Guid(0x5791bbb7, 0x7844, 0x439b, 0x89, 0xcb, 0x57, 0x76, 0x27, 0xe8, 0x4c, 0x96);
        public static readonly Guid NodesId = new Guid(0x7bc4f5a8, 0x1fbe, 0x44ae, 0xa8, 0x85, 0xcf, 0xdc, 0x32, 0x59, 0xa5, 0xa3);
        public static readonly Guid PositionsId = new Guid(0xa8019935, 0xe5a5, 0x48fd, 0xb0, 0x50, 0x31, 0x22, 0x8c, 0xc0, 0xba, 0xe7);
        public static readonly Guid MeasuringStationsId = new Guid(0xc6de288a, 0xc9a0, 0x47b8, 0xa4, 0x9f, 0x86, 0xa7, 0xbd, 0xc7, 0x8f, 0x75);
        public static readonly Guid BeginWithId = new Guid(0x4a75765b, 0x29ce, 0x4554, 0x99, 0x4d, 0xb3, 0x9f, 0x29, 0x8c, 0x03, 0x08);

        #endregion Read only fields

        /// <summary>
        /// All ten ids are yielded, and they are the same set that Text answers for.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return NumberingId;
                yield return ContinueId;
                yield return StartAnewId;
                yield return ObjectsId;
                yield return AirwaysId;
                yield return NodesId;
                yield return PositionsId;
                yield return MeasuringStationsId;
                yield return BeginWithId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id yields English; any other language id, including an
            // unknown one, gets Russian.
            var isRu = languageId != EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return isRu ? "Автонумерация объектов" : "Auto-Numbering";
            }

            if (textId == NumberingId)
            {
                return isRu ? "Нумерация:" : "Numbering:";
            }

            if (textId == ContinueId)
            {
                return isRu ? "Продолжить существующую" : "Continue the existing one";
            }

            if (textId == StartAnewId)
            {
                return isRu ? "Начать заново" : "Start anew";
            }

            if (textId == ObjectsId)
            {
                return isRu ? "Объекты:" : "Objects:";
            }

            if (textId == AirwaysId)
            {
                return isRu ? "Выработки" : "Airways";
            }

            if (textId == NodesId)
            {
                return isRu ? "Вершины" : "Nodes";
            }

            if (textId == PositionsId)
            {
                return isRu ? "Позиции" : "Positions";
            }

            if (textId == MeasuringStationsId)
            {
                return isRu ? "Замерные станции" : "Measuring stations";
            }

            if (textId == BeginWithId)
            {
                return isRu ? "Начать с номера:" : "Starting from:";
            }

            // An id that is not recognized yields an empty string rather than an exception.
            return "";
        }
    }
}
