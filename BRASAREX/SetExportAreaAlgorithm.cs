/*
 * Lets the user stretch a rectangle over the scene and, on a double click, opens a modal print
 * preview with the scene's visible area set to that rectangle. Start puts the rectangle on the
 * scene and swaps the cursor. The first left drag sizes the rectangle from the press point, and
 * OnMouseUp moves to the editing stage once both sides are positive. In that stage, hovering picks
 * an edge and a cursor, and dragging calls RectangleElement.Move. After the preview the earlier
 * visible area is restored, and FinishOrCancel removes the rectangle and puts the saved cursor
 * back.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PrintEngine;

namespace BRASAREX
{
    internal class SetExportAreaAlgorithm : AlgorithmBase
    {
        /// <summary>
        /// Value returned by Id.
        /// </summary>
        public Guid IdValue = new Guid("430dc78e-21ef-48bb-958f-34bd711aa36b");
        /// <summary>
        /// One rectangle for the whole run: it is added in Start and removed before the preview and
        /// in FinishOrCancel. Its Location, Width and Height are read as the export area on a
        /// double click.
        /// </summary>
        readonly RectangleElement _rectangle = new RectangleElement();

        /// <summary>
        /// Press point of the first drag; the opposite corner stays anchored here while OnMouseMove
        /// sizes the rectangle.
        /// </summary>
        private Point _downClickLocation;
        /// <summary>
        /// Edge or body under the mouse, picked while hovering and passed to Move while dragging in
        /// the editing stage.
        /// </summary>
        private RectangleDragTypes _dragType;
        /// <summary>
        /// Previous mouse position; Move gets it with the current one, so each move event applies
        /// only the step since the last event.
        /// </summary>
        private Point _lastClickLocation;

        

        public override string Name => IoC.LanguageIsEnglish ? "Setting Export Area" : "Задание области печати";

        /// <summary> Уникальный идентификатор алгоритма. </summary>
        public override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Cursor in place before Start, restored in FinishOrCancel.
        /// </summary>
        private Cursor _initialCursor;

        /// <summary> Стадии этой задачи. </summary>
        enum Stages
        {
            /// <summary> Задание начального размера области. </summary>
            SettingInitialArea,

            /// <summary> Редактирование параметров уже созданной рамки. </summary>
            ChangingArea,
        }

        /// <summary> Стадия выполнения задачи </summary>
        private Stages _stage;

        /// <summary>
        /// Запуск задачи.
        /// </summary>
        public override void Start()
        {
            base.Start();

            IoC.Scene.AddVisualObject(_rectangle);
            _stage = Stages.SettingInitialArea;
            _initialCursor = IoC.Navigator.Cursor;
            IoC.Navigator.Cursor = Cursors.SizeAll;

            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish
                    ? "Stretch a rectangle marking the exported area (double click to finish)"
                    : "Растяните рамку над экспортируемой областью (двойной щелчок для завершения)";
            }
        }


        #region LeftButtonClick -- определяет стадию задачи и действует в зависимости от нее
        /// <summary>
        /// Обработка нажатия кнопки мыши.
        /// </summary>
        /// <remarks>
        /// При нажатии левой кнопки мыши на карте, после установки начальных координат рамки, начинается
        /// формирование рамки до тех пор, пока не будет сделан двойной click левой кнопки мыши. После чего
        /// задается область рамки.
        /// </remarks>
        /// <param name="e">Данные о мыши.</param>
        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            var hitResult = IoC.Navigator.HitTest(e);
            // A press off the rectangle in the editing stage clears the drag type, so a drag begun
            // there does not use the edge picked by the last hover.
            if (_stage == Stages.ChangingArea && hitResult.VisualHit != _rectangle)
            {
                _dragType = RectangleDragTypes.None;
            }
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _lastClickLocation = CorrectedMouseLocation;
                // In the first stage each press restarts the rectangle at the press point; its old
                // size stays until the next move resizes it.
                if (_stage == Stages.SettingInitialArea)
                {
                    _rectangle.Location = new Point(_lastClickLocation.X, _lastClickLocation.Y);
                    _downClickLocation = _lastClickLocation;
                }
                // Double click: the rectangle is taken off the scene before ConvertToVisual runs,
                // while its fields still hold the area.
                if (e.ClickCount > 1)
                {
                    RemoveRectangle();
                    double xMin = _rectangle.Location.X;
                    double yMin = _rectangle.Location.Y;
                    var area = new Rect(xMin, yMin, _rectangle.Width, _rectangle.Height);
                    // The nullable current area is saved; UnsetVisibleArea runs first, so when it
                    // was null the scene is left with no area set.
                    var visibleArea = IoC.Scene.VisibleArea;
                    IoC.Scene.SetVisibleArea(area);

                    // ShowDialog blocks until the preview closes, so the scene is restored only
                    // afterwards.
                    new PrintPreviewForm(IoC.Scene.ConvertToVisual(), MainWindow.Instance.WindowTitle).ShowDialog();
                    IoC.Scene.UnsetVisibleArea();
                    if (visibleArea != null) IoC.Scene.SetVisibleArea(visibleArea.Value);
                    IoC.Scene.Refresh();
                    Finish();
                }
            }
        }
        #endregion

        #region MouseMove -- определяет стадию задачи и действует в зависимости от нее
        /// <summary>
        /// Обработка движения мыши.
        /// </summary>
        /// <param name="e">Данные о мыши.</param>
        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var current = CorrectedMouseLocation;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                switch (_stage)
                {
                    case Stages.SettingInitialArea:
                        // Example: a press at (10, 40) and the mouse at (4, 50) give Location (4,
                        // 40), Width 6 and Height 10, so dragging in any direction yields
                        // non-negative sides.
                        _rectangle.Location = new Point(Math.Min(current.X, _downClickLocation.X), Math.Min(current.Y, _downClickLocation.Y));
                        _rectangle.Width = Math.Abs(current.X - _downClickLocation.X);
                        _rectangle.Height = Math.Abs(current.Y - _downClickLocation.Y);
                        break;
                    case Stages.ChangingArea:
                        _rectangle.Move(current, _lastClickLocation, _dragType);
                        break;
                }
                // Updated only while the button is held, which keeps Move steps relative to the
                // last drag position.
                _lastClickLocation = current;
                _rectangle.Render();
            }
            else
            {
                // определить край, за который схватила мышка и задать соответствующий курсор
                _dragType = _rectangle.DragType(current);
                IoC.Navigator.Cursor = _rectangle.Cursor(_dragType);
            }
        }
        #endregion

        #region MouseUp -- определяет стадию задачи и действует в зависимости от нее
        /// <summary>
        /// Обработка отпускания кнопки мыши.
        /// </summary>
        /// <param name="e">Данные о мыши.</param>
        public override void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            base.OnMouseUp(e);

            // A release with zero width or height keeps the first stage, so the next press starts
            // a new rectangle.
            if (_rectangle.Width > 0 && _rectangle.Height > 0)
            {
                if (_stage == Stages.SettingInitialArea)
                {
                    _stage = Stages.ChangingArea;
                    if (IoC.StatusBar != null)
                    {
                        IoC.StatusBar.Message = IoC.LanguageIsEnglish
                            ? "Drag the border to change the size, double-click to finish"
                            : "Левой кнопкой можно перетащить область, а также изменить ее размеры (двойной щелчок - для экспорта)";
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on both finish and cancel, taking the rectangle off the scene and restoring the
        /// cursor saved in Start.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            RemoveRectangle();
            IoC.Navigator.Cursor = _initialCursor;
        }

        /// <summary> Убирает прямоугольную область экспорта со сцены. </summary>
        private void RemoveRectangle()
        {
            IoC.Scene.RemoveVisualObject(_rectangle);
        }
    }
}
