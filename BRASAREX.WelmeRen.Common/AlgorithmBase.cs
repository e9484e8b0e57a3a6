using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base of the scene tools: keeps the Start, then Finish or Cancel state, and corrects the
    /// mouse location through the view modes (mouse location correctors) where they apply.
    /// </summary>
    public abstract class AlgorithmBase : IAlgorithm
    {
        private readonly ScreenGeometryInfo _screenGeometry = new ScreenGeometryInfo();
        private IMouseLocationCorrector[] _mouseLocationCorrectors;

        public abstract Guid Id { get; }

        public abstract string Name { get; }

        public virtual bool ViewModesAreApplicable => false;

        /// <summary>
        /// The bound correctors, in ascending OrderIndex: the first that corrects a location wins.
        /// </summary>
        public IEnumerable<IMouseLocationCorrector> MouseLocationCorrectors =>
            _mouseLocationCorrectors ?? (_mouseLocationCorrectors =
                IoC.Default.GetAll<IMouseLocationCorrector>().OrderBy(c => c.OrderIndex).ToArray());

        public bool IsFinishedOrCancelled => IsFinished || IsCancelled;

        public bool IsFinished { get; private set; }

        public bool IsStarted { get; private set; }

        public bool IsCancelled { get; private set; }

        public event EventHandler FinishedOrCancelled;

        public Point CorrectedMouseLocation { get; set; }

        /// <summary>
        /// A finished algorithm may be started again; it then forgets its last click.
        /// </summary>
        public virtual void Start()
        {
            IsStarted = true;
            IsFinished = false;
            IsCancelled = false;
            _screenGeometry.LastClickPoint = null;
        }

        public virtual void Cancel(IAlgorithm newAlgo = null)
        {
            if (IsFinishedOrCancelled)
                return;

            IsCancelled = true;
            FinishOrCancel(newAlgo);
        }

        public virtual void Finish()
        {
            if (IsFinishedOrCancelled)
                return;

            IsFinished = true;
            FinishOrCancel();
        }

        public void Finish(Point? location)
        {
            if (location.HasValue)
                CorrectedMouseLocation = location.Value;
            Finish();
        }

        /// <summary>
        /// Runs once on Finish or Cancel: removes the view modes' guide lines and raises
        /// FinishedOrCancelled.
        /// </summary>
        protected virtual void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            FinishAllMouseCorrectors();

            FinishedOrCancelled?.Invoke(this, EventArgs.Empty);
        }

        public virtual void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            CorrectMouseLocation(e);
        }

        /// <summary>
        /// A left click is remembered as the last click point the view modes snap from.
        /// </summary>
        public virtual void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            CorrectMouseLocation(e);
            if (e.LeftButton == MouseButtonState.Pressed)
                _screenGeometry.LastClickPoint = CorrectedMouseLocation;
        }

        public virtual void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            CorrectMouseLocation(e);
        }

        public virtual bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            return false;
        }

        public virtual void OnKeyUp(AlgorithmKeyEventArgs e)
        {
        }

        private void CorrectMouseLocation(AlgorithmMouseEventArgs e)
        {
            CorrectedMouseLocation = e.MouseLocation;
            if (!ViewModesAreApplicable)
                return;

            var correctors = MouseLocationCorrectors.Where(c => c.IsCurrentlyApplicable).ToArray();
            // The scene geometry is gathered again only when the view port has moved.
            var navigator = IoC.Navigator;
            if (navigator != null && correctors.Any(c => c.UsesSceneGeometryInfo) && navigator.Viewport != _screenGeometry.CurrentViewPort)
            {
                _screenGeometry.CurrentViewPort = navigator.Viewport;
                _screenGeometry.UpdateGeometryInfo();
            }

            var corrected = false;
            foreach (var corrector in correctors)
            {
                var location = corrected ? null : corrector.MouseLocation(e.MouseLocation, _screenGeometry);
                if (location.HasValue)
                {
                    CorrectedMouseLocation = location.Value;
                    corrected = true;
                }
                else
                {
                    // A mode that gives no location leaves no guide line on the scene.
                    corrector.Finish();
                }
            }
        }

        /// <summary>
        /// The last click the view modes snap from; a tool sets it where it takes a click back.
        /// </summary>
        public Point? LastClickedPoint
        {
            get => _screenGeometry.LastClickPoint;
            set => _screenGeometry.LastClickPoint = value;
        }

        /// <summary>
        /// Removes the guide lines of all view modes.
        /// </summary>
        protected void FinishAllMouseCorrectors()
        {
            if (_mouseLocationCorrectors == null)
                return;
            foreach (var corrector in _mouseLocationCorrectors)
                corrector.Finish();
        }
    }
}
