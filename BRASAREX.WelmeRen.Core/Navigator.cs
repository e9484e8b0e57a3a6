/*
 * Hosts the scene as its single child and maps scene coordinates to the screen through a
 * translate-then-scale render transform derived from a viewport rectangle. Setting Viewport
 * recomputes the transform, setting Scale recomputes the viewport, and both refresh scene objects
 * with invalid rendering and raise ScaleChanged. Middle-button drags pan and the wheel zooms
 * around the cursor, and mouse and key events are forwarded to the current algorithm while it is
 * started and not finished. Hit-test helpers walk the visual tree, or use a configured object when
 * UseHitTestObjectToReturn is set.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using Ninject;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public sealed class Navigator : Decorator, INavigator
    {
        /// <summary>
        /// Exclusive bounds: Scale ignores values outside (0.01, 100), and Viewport reverts any
        /// rectangle whose fitted scale reaches either one.
        /// </summary>
        public const double MinScale = 0.01;
        public const double MaxScale = 100.0;
        /// <summary>
        /// Set by each constructor call, so Default returns the most recently constructed instance.
        /// </summary>
        private static Navigator _default;
        /// <summary>
        /// Scene-space rectangle shown by the control; read through Viewport, which may substitute
        /// an override or an aspect-corrected copy.
        /// </summary>
        private Rect _viewPort;
        private readonly TransformGroup _group;
        private readonly ScaleTransform _scale;
        private readonly TranslateTransform _translate;
        /// <summary>
        /// Control-space pointer position at the previous middle-button move; null between drags.
        /// </summary>
        private Point? _lastMouseMoveLocation;
        private Cursor _lastCursor;
        /// <summary>
        /// When set, overrides the live keyboard state reported by ShiftIsPressed; null falls back
        /// to Keyboard.Modifiers. The control flag below works the same way.
        /// </summary>
        private bool? _shiftKeyIsPressed;
        private bool? _controlKeyIsPressed;

        public event EventHandler ScaleChanged;

        public Navigator()
        {
            _default = this;

            this._translate = new TranslateTransform();
            this._scale = new ScaleTransform();
            this._group = new TransformGroup();
            // The group applies its children in order, so a scene point is shifted first and
            // scaled second: screen = (scene − viewport location) × scale.
            this._group.Children.Add(_translate);
            this._group.Children.Add(_scale);
            // ActualWidth and ActualHeight are zero here, so the transform keeps its identity
            // values until layout calls OnRenderSizeChanged.
            this.Viewport = new Rect(-100, -100, 200, 200);
            // Setting Child attaches the transform group to the scene element.
            this.Child = (UIElement)IoC.Scene;
            // Registers this instance as the navigator service only if none is bound yet, so later
            // instances do not replace the first binding.
            if (IoC.Default.TryGet<INavigator>() == null)
            {
                IoC.Default.Bind<INavigator>().ToConstant(this);
            }
        }

        // Properties
        public static Navigator Default
        {
            get
            {
                // Creates an instance on first access when none has been constructed.
                if (Navigator._default == null)
                {
                    Navigator._default = new Navigator();
                }
                return Navigator._default;
            }
        }

        public bool? ShiftIsPressed
        {
            get
            {
                if (_shiftKeyIsPressed != null)
                {
                    return _shiftKeyIsPressed;
                }
                return Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            }
            set => _shiftKeyIsPressed = value;
        }

        public bool? ControlIsPressed
        {
            get
            {
                if (_controlKeyIsPressed != null)
                {
                    return _controlKeyIsPressed;
                }
                return Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            }
            set => _controlKeyIsPressed = value;
        }

        public double Scale
        {
            get => 
                this._scale.ScaleX;
            set
            {
                // Rejects non-positive, out-of-range and near-equal values (a change below 0.001)
                // without raising ScaleChanged.
                if ((((value > 0.0) && (value > MinScale)) && ((value < MaxScale) && (Math.Abs(value - this._scale.ScaleX) >= 0.001))) && (value != this._scale.ScaleX))
                {
                    // Center is read before rescaling so the zoom keeps the current viewport
                    // center fixed.
                    Point center = this.Center;
                    this._scale.ScaleX = (this._scale.ScaleY = value);
                    // The translation puts the center in the middle of the visible area: with
                    // center (0, 0), ActualWidth 400 and scale 2, the visible width is 200 scene
                    // units and X becomes 100, so scene x = −100 lands at the left edge.
                    this._translate.X = -(center.X - ((this.ActualWidth / this._scale.ScaleX) / 2.0));
                    this._translate.Y = -(center.Y - ((this.ActualHeight / this._scale.ScaleY) / 2.0));
                    // _viewPort is written directly, bypassing the Viewport setter and its limit
                    // check.
                    this.UpdateViewportFromTransform();
                    IoC.Scene.RefreshObjectsWithInvalidRendering();
                    this.RaiseScaleChanged();
                }
            }
        }

        public Rect Viewport
        {
            get
            {
                // An assigned ViewportToReturn replaces the stored rectangle for every reader,
                // including the transform update in the setter.
                if (ViewportToReturn.HasValue)
                {
                    return ViewportToReturn.Value;
                }
                return ValidateAspect(_viewPort);
            }
            set
            {
                Rect oldRect = this._viewPort;
                this._viewPort = value;
                // The transform is computed from the getter's value, so an aspect-corrected or
                // overridden rectangle decides the scale rather than the raw value.
                this.UpdateTransformFromViewport();
                // If the new rectangle fits to a scale at or beyond a limit, the previous
                // rectangle and its transform are restored; ScaleChanged is raised anyway.
                if ((this.Scale <= MinScale) || (this.Scale >= MaxScale))
                {
                    this._viewPort = oldRect;
                    this.UpdateTransformFromViewport();
                }
                // The null check lets the setter run while no scene is bound, as during the
                // constructor.
                if (IoC.Scene != null)
                {
                    IoC.Scene.RefreshObjectsWithInvalidRendering();
                }
                this.RaiseScaleChanged();
            }
        }

        public Rect? ViewportToReturn { get; set; }

        // Methods
        private void UpdateTransformFromViewport()
        {
            // Skips the update for an empty viewport or before layout, leaving the previous
            // transform in place.
            if ((!(this.Viewport.Width <= 0.0) && !(this.Viewport.Height <= 0.0)) && (this.ActualWidth > 0.0) && (this.ActualHeight > 0.0))
            {
                // The smaller ratio makes the whole viewport fit: a 200×200 viewport in an 800×400
                // control gives min(4, 2) = 2, leaving extra scene width visible.
                double scale = Math.Min(this.ActualWidth / this.Viewport.Width, this.ActualHeight / this.Viewport.Height);
                this._scale.ScaleX = scale;
                this._scale.ScaleY = scale;
                this._translate.X = -this.Viewport.Location.X;
                this._translate.Y = -this.Viewport.Location.Y;
            }
        }

        private void UpdateViewportFromTransform()
        {
            // Inverse of the transform: the visible area starts at the negated translation and is
            // the control size divided by the scale.
            this._viewPort = new Rect(-this._translate.X, -this._translate.Y, this.ActualWidth / this._scale.ScaleX, this.ActualHeight / this._scale.ScaleY);
        }

        private void RaiseScaleChanged()
        {
            if (this.ScaleChanged != null)
            {
                this.ScaleChanged(this, EventArgs.Empty);
            }
        }

        // Properties
        public Geometry ClipArea
        {
            get
            {
                // Clip is stored on the child; with no child, reads give null and writes are
                // dropped.
                if (this.Child == null)
                {
                    return null;
                }
                return this.Child.Clip;
            }
            set
            {
                if (this.Child != null)
                {
                    this.Child.Clip = value;
                }
            }
        }

        /// <summary>
        /// Uses the Viewport getter, so overrides and aspect correction move the center too.
        /// </summary>
        public Point Center =>
            new Point(this.Viewport.X + (this.Viewport.Width / 2.0), this.Viewport.Y + (this.Viewport.Height / 2.0));

        public override UIElement Child
        {
            get => 
                base.Child;
            set
            {
                // The transform is detached from the previous child so only the current child
                // carries it.
                if (base.Child != null)
                {
                    base.Child.RenderTransform = null;
                }
                base.Child = value;
                if (value != null)
                {
                    this.Child.RenderTransform = this._group;
                }
            }
        }

        public IVisualObject HitTestObjectToReturn { get; set; }

        public bool UseHitTestObjectToReturn { get; set; }

        // Methods
        public HitTestResult HitTest(AlgorithmMouseEventArgs e)
        {
            if (this.UseHitTestObjectToReturn)
            {
                // Returns a hit on the configured object at the pointer without testing the visual
                // tree; that object must be a Visual for the cast to succeed.
                return new PointHitTestResult((Visual)this.HitTestObjectToReturn, e.NavigatorMouseLocation);
            }
            return VisualTreeHelper.HitTest(this, e.NavigatorMouseLocation);
        }

        public void HitTestCallback(AlgorithmMouseEventArgs e, Func<HitTestResult, HitTestResultBehavior> hitTestCallback)
        {
            if (hitTestCallback == null)
            {
                throw new ArgumentNullException("hitTestCallback");
            }
            if (this.UseHitTestObjectToReturn)
            {
                hitTestCallback(new PointHitTestResult((Visual)this.HitTestObjectToReturn, e.NavigatorMouseLocation));
            }
            else
            {
                // The walk visits hits from the topmost visual down and stops when the callback
                // returns Stop.
                VisualTreeHelper.HitTest(this, null, target => hitTestCallback(target), new PointHitTestParameters(e.NavigatorMouseLocation));
            }
        }

        public IVisualObject HittedObject(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                return null;
            }
            // A rib border stands for its parent rib in hit results.
            if (visualObject is IRibBorder)
            {
                return ((IRibBorder) visualObject).ParentRib;
            }
            return visualObject;
        }

        public IVisualObject HitTestVisualObject(AlgorithmMouseEventArgs e, Func<IVisualObject, bool> filter = null)
        {
            IVisualObject visualObject = null;
            // Hits rejected by the filter, or not visible, let the walk continue to objects
            // underneath.
            this.HitTestCallback(e, delegate (HitTestResult target) {
                if (target.VisualHit is IVisualObject)
                {
                    visualObject = this.HittedObject(target.VisualHit as IVisualObject);
                    if ((filter != null) && !filter(visualObject))
                    {
                        return HitTestResultBehavior.Continue;
                    }
                    if (visualObject.IsVisible)
                    {
                        return HitTestResultBehavior.Stop;
                    }
                }
                return HitTestResultBehavior.Continue;
            });
            return visualObject;
        }

        public IRib HitTestVisibleRib(AlgorithmMouseEventArgs e)
        {
            IRib rib = null;
            this.HitTestCallback(e, delegate (HitTestResult target) {
                if (target.VisualHit is IRib || target.VisualHit is IRibBorder)
                {
                    // Borders resolve to their rib through HittedObject.
                    rib = this.HittedObject(target.VisualHit as IVisualObject) as IRib;
                    if (rib.IsVisible)
                    {
                        return HitTestResultBehavior.Stop;
                    }
                }
                return HitTestResultBehavior.Continue;
            });
            return rib;
        }

        public IRibItem HitTestVisibleRibItem(AlgorithmMouseEventArgs e)
        {
            IRibItem ribItem = null;
            this.HitTestCallback(e, delegate (HitTestResult target) {
                if (target.VisualHit is IRibItem)
                {
                    ribItem = target.VisualHit as IRibItem;
                    // A hidden item lets the walk continue to visuals beneath; the end-node and
                    // node searches below follow the same pattern.
                    if (ribItem.IsVisible)
                    {
                        return HitTestResultBehavior.Stop;
                    }
                }
                return HitTestResultBehavior.Continue;
            });
            return ribItem;
        }

        public IRibEndNode HitTestVisibleRibEndNode(AlgorithmMouseEventArgs e)
        {
            IRibEndNode ribEndNode = null;
            this.HitTestCallback(e, delegate (HitTestResult target) {
                if (target.VisualHit is IRibEndNode)
                {
                    ribEndNode = target.VisualHit as IRibEndNode;
                    if (ribEndNode.IsVisible)
                    {
                        return HitTestResultBehavior.Stop;
                    }
                }
                return HitTestResultBehavior.Continue;
            });
            return ribEndNode;
        }

        public INode HitTestVisibleNode(AlgorithmMouseEventArgs e)
        {
            INode node = null;
            this.HitTestCallback(e, delegate (HitTestResult target) {
                if (target.VisualHit is INode)
                {
                    node = target.VisualHit as INode;
                    if (node.IsVisible)
                    {
                        return HitTestResultBehavior.Stop;
                    }
                }
                return HitTestResultBehavior.Continue;
            });
            return node;
        }

        private AlgorithmMouseEventArgs CreateMouseEventArgs(MouseEventArgs e)
        {
            // NavigatorMouseLocation is in control coordinates and MouseLocation in scene
            // coordinates as last stored by UpdateMouseLocation, so the handlers update it first.
            AlgorithmMouseEventArgs args = new AlgorithmMouseEventArgs {
                NavigatorMouseLocation = e.GetPosition(this),
                MouseLocation = this.MouseLocation,
                LeftButton = e.LeftButton,
                RightButton = e.RightButton,
                MiddleButton = e.MiddleButton,
                ClickCount = 0
            };
            // Only button events carry a click count; moves report 0.
            if (e is MouseButtonEventArgs)
            {
                args.ClickCount = ((MouseButtonEventArgs) e).ClickCount;
            }
            return args;
        }

        public Point NavigatorLocation(Point sceneLocation)
        {
            // Example: viewport (−100, −100, 200, 200) in a 400×400 control maps scene (0, 0) to
            // (100, 100) × 400 / 200 = (200, 200).
            Point point = sceneLocation - (Vector)this.Viewport.Location;
            if ((this.ActualWidth > 0.0) && (this.ActualHeight > 0.0))
            {
                return new Point((point.X * this.ActualWidth) / this.Viewport.Width, (point.Y * this.ActualHeight) / this.Viewport.Height);
            }
            // Before layout the point is returned unchanged.
            return sceneLocation;
        }

        // Properties
        public Point MouseLocation { get; private set; }

        public bool IsLeftButtonDown { get; private set; }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            this.UpdateMouseLocation(e);
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                // The cursor is saved so the middle-button release can restore it, and capture
                // keeps move events arriving while the pointer is outside the control.
                this._lastCursor = base.Cursor;
                base.Cursor = Cursors.SizeAll;
                Mouse.Capture(this);
            }
            this.IsLeftButtonDown = e.LeftButton == MouseButtonState.Pressed;
            IAlgorithm current = IoC.Algorithm.Current;
            // Input reaches the algorithm only while it is started and not finished or cancelled;
            // the same check guards each forwarded mouse and key event.
            if ((current != null) && (current.IsStarted && !current.IsFinishedOrCancelled))
            {
                current.OnMouseDown(this.CreateMouseEventArgs(e));
            }
        }

        private void UpdateMouseLocation(MouseEventArgs e)
        {
            // Measured relative to the scene element, which carries the render transform, so the
            // position is in scene units.
            this.MouseLocation = e.GetPosition((IInputElement)IoC.Scene);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.UpdateMouseLocation(e);
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                Point point = e.GetPosition(this);
                // The first move of a drag has no previous point, so it only records one.
                if (this._lastMouseMoveLocation != null)
                {
                    double deltaX = point.X - this._lastMouseMoveLocation.Value.X;
                    double deltaY = point.Y - this._lastMouseMoveLocation.Value.Y;
                    this.MoveViewPortInternal(deltaX, deltaY);
                }
                this._lastMouseMoveLocation = point;
            }
            IAlgorithm current = IoC.Algorithm.Current;
            if ((current != null) && (current.IsStarted && !current.IsFinishedOrCancelled))
            {
                current.OnMouseMove(this.CreateMouseEventArgs(e));
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            this.UpdateMouseLocation(e);
            if (e.ChangedButton == MouseButton.Middle)
            {
                // Releasing the middle button ends the pan: the cursor is restored, the drag point
                // cleared and capture released.
                base.Cursor = this._lastCursor;
                this._lastMouseMoveLocation = null;
                Mouse.Capture(null);
            }
            this.IsLeftButtonDown = e.LeftButton == MouseButtonState.Pressed;
            IAlgorithm current = IoC.Algorithm.Current;
            if ((current != null) && (current.IsStarted && !current.IsFinishedOrCancelled))
            {
                current.OnMouseUp(this.CreateMouseEventArgs(e));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            IAlgorithm current = IoC.Algorithm.Current;
            if ((current != null) && (current.IsStarted && !current.IsFinishedOrCancelled))
            {
                current.OnKeyDown(AlgorithmKeyEventArgs.Create(e));
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            IAlgorithm current = IoC.Algorithm.Current;
            if ((current != null) && (current.IsStarted && !current.IsFinishedOrCancelled))
            {
                current.OnKeyUp(AlgorithmKeyEventArgs.Create(e));
            }
        }

        private void MoveViewPortInternal(double dX, double dY)
        {
            // Pixel deltas are divided by the scale and negated so the content follows the
            // pointer: a 50-pixel drag to the right at scale 2 moves the viewport 25 scene units
            // left.
            this.Viewport = new Rect(Point.Add(this.Viewport.Location, new Vector(-dX / this._scale.ScaleX, -dY / this._scale.ScaleY)), this.Viewport.Size);
        }

        public void MoveViewPort(double dX, double dY)
        {
            // These deltas are already in scene units and are not scaled.
            this.Viewport = new Rect(Point.Add(this.Viewport.Location, new Vector(-dX, -dY)), this.Viewport.Size);
        }

        private Rect ValidateAspect(Rect rect)
        {
            if ((((rect.Width > 0.0) && (rect.Height > 0.0)) && (this.ActualWidth > 0.0)) && (this.ActualHeight > 0.0))
            {
                // Both ratios are rounded to four decimals before comparison, so tiny differences
                // count as matching.
                if (Math.Round(rect.Width / rect.Height, 4).EpsilonEqualsTo(Math.Round(this.ActualWidth / this.ActualHeight, 4)))
                {
                    return rect;
                }
                if ((rect.Width > 0.0) && (rect.Height > 0.0))
                {
                    // Height is recomputed from the width to match the control's aspect: 200×200
                    // in an 800×400 control becomes 200×100.
                    return new Rect(rect.Location, new Size(rect.Width, (rect.Width / this.ActualWidth) * this.ActualHeight));
                }
                return new Rect(rect.Location, new Size((rect.Height / this.ActualWidth) * this.ActualWidth, rect.Height));
            }
            return rect;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Keeps the viewport origin and scale while resizing, so enlarging the control reveals
            // more scene instead of zooming.
            this.Viewport = new Rect(this.Viewport.X, this.Viewport.Y, sizeInfo.NewSize.Width / this._scale.ScaleX, sizeInfo.NewSize.Height / this._scale.ScaleY);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            int negatedDelta = -e.Delta;
            // Deltas smaller than 120, as sent by high-resolution wheels, count as one notch.
            double d = Math.Max(1, Math.Abs(negatedDelta / 120)) * 1.2;
            // Wheel up (positive Delta) makes negatedDelta negative and d = 1/1.2, shrinking the
            // viewport to zoom in; wheel down gives d = 1.2. A delta of 240 gives d = 2 × 1.2 =
            // 2.4.
            if (negatedDelta < 0)
            {
                d = 1.0 / d;
            }
            Point point = e.GetPosition(this);
            // Converts the pointer to scene coordinates by its proportion of the control size.
            double sceneX = this.Viewport.X + ((this.Viewport.Width * point.X) / this.ActualWidth);
            double sceneY = this.Viewport.Y + ((this.Viewport.Height * point.Y) / this.ActualHeight);
            Point scenePoint = new Point(sceneX, sceneY);
            Vector vector = this.Center - scenePoint;
            Vector scaledVector = Vector.Multiply(d, vector);
            // The new center is the cursor point plus d times its offset to the old center, so the
            // scene point under the cursor stays there: center (0, 0), cursor (50, 0), d = 1/1.2
            // gives a new center x of about 8.33.
            Point p = Vector.Add(scaledVector, scenePoint);
            double width = this.Viewport.Width * d;
            double height = this.Viewport.Height * d;
            // Goes through the Viewport setter, so a step whose scale would reach MinScale or
            // MaxScale is reverted.
            this.Viewport = new Rect(new Point(p.X - (width / 2.0), p.Y - (height / 2.0)), new Point(p.X + (width / 2.0), p.Y + (height / 2.0)));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Fills the whole control with the background colour before the child draws; with no
            // render cache no brush is passed and nothing is filled.
            drawingContext.DrawRectangle(IoC.RenderCache?.SolidColorBrush(ShellOptions.Default.BackgroundColor, 1.0), null, new Rect(0.0, 0.0, this.ActualWidth, this.ActualHeight));
            base.OnRender(drawingContext);
        }

        // Explicit Interface Implementations
        Cursor INavigator.Cursor
        {
            // The explicit interface members forward to the element's own Cursor, ToolTip and
            // routed MouseDown and MouseUp events.
            get => 
                this.Cursor;
            set => 
                this.Cursor = value;
        }

        object INavigator.ToolTip
        {
            get => 
                this.ToolTip;
            set => 
                this.ToolTip = value;
        }

        event MouseButtonEventHandler INavigator.MouseDown
        {
            add => 
                this.MouseDown += value;
            remove => 
                this.MouseDown -= value;
        }

        event MouseButtonEventHandler INavigator.MouseUp
        {
            add => 
                this.MouseUp += value;
            remove => 
                this.MouseUp -= value;
        }
    }
}
