/*
 * Pans the scene while the left mouse button is dragged, and registers as a default algorithm with
 * priority 1.0. Start saves the navigator's cursor and shows SizeAll; FinishOrCancel puts the
 * saved cursor back. Mouse moves with the left button down capture the mouse and shift the
 * viewport by the offset from an anchor point, and mouse up releases capture and clears the
 * anchor.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Реализация алгоритма панорамирования.
    /// </summary>
    public class PanAlgorithm : AlgorithmBase, IDefaultAlgorithm
    {
        public Guid IdValue = new Guid("1b34358f-72e8-45d9-a8fa-0736087d4d14");
        /// <summary>
        /// Последнее значение положения объекта.
        /// </summary>
        private Point? _lastLocation;

        /// <summary>
        /// Предыдущий курсор.
        /// </summary>
        private Cursor _previosCursor;

        /// <inheritdoc />
        public override Guid Id => this.IdValue;

        /// <inheritdoc />
        public override string Name => IoC.LanguageIsEnglish ? "Panning" : "Перемещение сцены";      

        /// <inheritdoc />
        public override void Start()
        {
            base.Start();

            var navigator = IoC.Navigator;
            if (navigator != null)
            {
                this._previosCursor = navigator.Cursor;
                navigator.Cursor = Cursors.SizeAll;
            }
        }

		public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var location = this.CorrectedMouseLocation;
                // Capture keeps mouse moves going to the navigator while the pointer is outside
                // it, until mouse up releases it.
                Mouse.Capture((IInputElement)IoC.Navigator);

                // The first move of a drag only records the anchor. Later moves pass the offset
                // from that anchor, which stays fixed while the button is held; for example,
                // anchor (10, 10) and location (15, 7) give MoveViewPort(5, -3).
                if (_lastLocation != null)
                    IoC.Navigator.MoveViewPort(location.X - _lastLocation.Value.X, location.Y - _lastLocation.Value.Y);
                else
                    _lastLocation = location;
			}
        }

        /// <inheritdoc />
        public override void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.LeftButton == MouseButtonState.Released)
                Mouse.Capture(null);

            // The anchor is cleared on every mouse up so the next drag starts from a fresh point.
            _lastLocation = null;
        }

        /// <inheritdoc />
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel(newAlgo);

            var navigator = IoC.Navigator;
            // The cursor saved in Start is restored only when a navigator exists.
            if (navigator != null)
                navigator.Cursor = this._previosCursor;
        }

        /// <inheritdoc />
        public double PriorityIndex => 1.0;
    }
}
