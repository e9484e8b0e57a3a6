/*
 * View models for the projection dials, plus the state objects that save and restore their
 * settings. A constructor takes a state object, turns the stored values into raw dial angles and
 * assigns them. Each change of a raw angle runs OnPropertyChanged, which derives the display, arc
 * and rotation values and calls the recalculate delegate. Mouse-move commands read the pointer's
 * angle around a pivot element and write the raw angles, and each State getter reads the display
 * values back into a new state object. The base class handles north, Z incline and Z distortion;
 * the oblique subclass adds the XOY axis and Y distortion, and the parallel one keeps XOY at right
 * angles to north.
 */
using Root = BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common.Annotations;
using Math = System.Math;

namespace BRASAREX.UI.Controls
{
    /// <summary>
    /// Saved parallel dial settings in display form: NorthAngle is the 0..360 value shown on the
    /// north dial, ZAngle the shown incline and ZDistortion the clamped distortion.
    /// </summary>
    public sealed class ParallelProjectionSettingsState : ICloneable
    {
        /// <summary>
        /// The default 0 becomes dial angle -90, which points the north dial straight up and
        /// displays as 0.
        /// </summary>
        public double NorthAngle { get; set; }

        /// <summary>
        /// The default 100 is the lower bound the view model clamps Z distortion to, so a fresh
        /// state loads unchanged.
        /// </summary>
        public double ZDistortion { get; set; } = 100;

        /// <summary>
        /// With the default 90, the view model's incline starts at 0 (ZAngle minus 90).
        /// </summary>
        public double ZAngle { get; set; } = 90;

        /// <summary>
        /// Copies all three values into a new instance; callers cast the object back, as
        /// ProjectionSettingsState.Clone does.
        /// </summary>
        public object Clone()
        {
            return new ParallelProjectionSettingsState
                       {
                           NorthAngle = NorthAngle,
                           ZAngle = ZAngle,
                           ZDistortion = ZDistortion
                       };
        }
    }

    /// <summary>
    /// Pairs the saved oblique and parallel settings; both start as new instances, so neither is
    /// null unless a caller sets it so.
    /// </summary>
    public sealed class ProjectionSettingsState : ICloneable
    {
        public ObliqueProjectionSettingsState Oblique { get; set; } = new ObliqueProjectionSettingsState();

        public ParallelProjectionSettingsState Parallel { get; set; } = new ParallelProjectionSettingsState();

        /// <summary>
        /// The parts are not shared by reference: each comes from its own Clone, and each cast
        /// throws InvalidCastException if that Clone returns another type.
        /// </summary>
        public object Clone()
        {
            return new ProjectionSettingsState
                       {
                           Oblique = (ObliqueProjectionSettingsState)Oblique.Clone(),
                           Parallel = (ParallelProjectionSettingsState)Parallel.Clone()
                       };
        }

        /// <summary>
        /// Multi-line dump of both parts; the numbers use double's default formatting, so the
        /// decimal separator follows the current culture.
        /// </summary>
        public override string ToString()
        {
            var projectionSettingsStateAsString = new System.Text.StringBuilder();

            projectionSettingsStateAsString.AppendLine("Oblique:");
            projectionSettingsStateAsString.AppendLine("    NorthAngle: " + Oblique.NorthAngle);
            projectionSettingsStateAsString.AppendLine("    YDistortion: " + Oblique.YDistortion);
            projectionSettingsStateAsString.AppendLine("    ZDistortion: " + Oblique.ZDistortion);
            projectionSettingsStateAsString.AppendLine("    XOYAngle: " + Oblique.XOYAngle);
            // AppendLine adds its own line break after the one it is given, so two empty lines
            // separate the sections.
            projectionSettingsStateAsString.AppendLine(Environment.NewLine);
            projectionSettingsStateAsString.AppendLine("Parallel:");
            projectionSettingsStateAsString.AppendLine("    NorthAngle: " + Parallel.NorthAngle);
            projectionSettingsStateAsString.AppendLine("    ZAngle: " + Parallel.ZAngle);
            projectionSettingsStateAsString.AppendLine("    ZDistortion: " + Parallel.ZDistortion);

            return projectionSettingsStateAsString.ToString();
        }
    }

    /// <summary>
    /// Oblique dial view model: adds the XOY axis, dragged around the bottom pivot and kept between
    /// 30 and 150 degrees of north, and a Y distortion value clamped to 20..200.
    /// </summary>
    public sealed class ObliqueProjectionSettingsViewModel : ProjectionSettingsBaseViewModel
    {
        public static readonly DependencyProperty YDistortionProperty = DependencyProperty.Register("YDistortion", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YDistortionDisplayProperty = DependencyProperty.Register("YDistortionDisplay", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YDistortionDisplayRotationProperty = DependencyProperty.Register("YDistortionDisplayRotation", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YDistortionCurveStartAngleProperty = DependencyProperty.Register("YDistortionCurveStartAngle", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YDistortionCurveEndAngleProperty = DependencyProperty.Register("YDistortionCurveEndAngle", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYArcRotationProperty = DependencyProperty.Register("XOYArcRotation", typeof(double), typeof(ObliqueProjectionSettingsViewModel), new PropertyMetadata(0.0));

        /// <summary>
        /// Rounded to whole numbers on set like the base raw values; State saves
        /// YDistortionDisplay, not this.
        /// </summary>
        public double YDistortion { get => (double)GetValue(YDistortionProperty); set => SetValue(YDistortionProperty, NumRound(value)); }

        public double YDistortionDisplay { get => (double)GetValue(YDistortionDisplayProperty); set => SetValue(YDistortionDisplayProperty, value); }

        public double YDistortionCurveStartAngle { get => (double)GetValue(YDistortionCurveStartAngleProperty); set => SetValue(YDistortionCurveStartAngleProperty, value); }

        public double YDistortionCurveEndAngle { get => (double)GetValue(YDistortionCurveEndAngleProperty); set => SetValue(YDistortionCurveEndAngleProperty, value); }

        public double YDistortionDisplayRotation { get => (double)GetValue(YDistortionDisplayRotationProperty); set => SetValue(YDistortionDisplayRotationProperty, value); }

        public double XOYArcRotation { get => (double)GetValue(XOYArcRotationProperty); set => SetValue(XOYArcRotationProperty, value); }

        /// <summary>
        /// Built from the display values rather than the raw dial angles, which is the form the
        /// constructor reads: a saved north of 30 becomes dial -60 and shows as 30 again, while a
        /// saved -30 becomes dial -120 and returns as 330.
        /// </summary>
        public ObliqueProjectionSettingsState State
        {
            get
            {
                return new ObliqueProjectionSettingsState
                           {
                               NorthAngle = NorthAngleDisplay,
                               YDistortion = YDistortionDisplay,
                               ZDistortion = ZDistortionDisplay,
                               XOYAngle = XOYAngleDisplay
                           };
            }
        }

        /// <summary>
        /// Bound to the XOY dial's mouse moves; the command argument is ignored and the pointer is
        /// read from Mouse instead.
        /// </summary>
        public ICommand XOYMouseMoveCommand { get; }

        /// <summary>
        /// A null state throws NullReferenceException on its first read; the pivots are checked by
        /// the base constructor. Each assignment below can call recalculate while the object is
        /// still partly set up.
        /// </summary>
        public ObliqueProjectionSettingsViewModel(Action recalculate, ObliqueProjectionSettingsState state, FrameworkElement centerPointTop, FrameworkElement centerPointBottom)
            : base(recalculate, centerPointTop, centerPointBottom)
        {
            // The stored north angle is kept 90 degrees above the dial angle, so a saved 90 puts
            // the dial at 0.
            NorthAngle = state.NorthAngle - 90;
            // Setting a dependency property to its current value raises no change, so when the
            // dial value is 0 the default already matches and the derived curve, display and XOY
            // values would stay unset; the handler is called by hand instead. The value is rounded
            // first because the setter rounds to whole degrees.
            if (Math.Round(NorthAngle, 2) == 0)
            {
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(NorthAngleProperty, 0, 0));
            }

            // Goes through the base clamp to 100..2500, which also recalculates.
            ZDistortionDisplay = state.ZDistortion;

            // Clamped to 20..200 by the YDistortionDisplay case below.
            YDistortionDisplay = state.YDistortion;

            // Assigned after NorthAngle so the "NorthAngle" handler, which shifts XOYAngle by the
            // change, runs before this absolute value is written and cannot offset it.
            XOYAngle = NorthAngle + state.XOYAngle;

            XOYMouseMoveCommand = new Root.RelayCommand(k => XoyMouseMove(k));
        }

        /// <summary>
        /// Turns the pointer position around the bottom pivot into XOYAngle in the dial's clockwise
        /// convention. Example: north straight up (NorthAngle -90) and the pointer up-right at 45
        /// degrees give angleBetween 45, so revoluteProjectionAngle is -45; that lies inside
        /// -60..60, so XOYAngle becomes -45 and shows as 45.
        /// </summary>
        private void XoyMouseMove(object c)
        {
            // Negated so a positive value means the mouse lies on the side the rest of this method
            // treats as positive.
            var angleBetween = -GetAngleBetweenMouseAndPoint(CenterPointBottom);

            // Below the pivot, angleBetween is zero or negative, so its absolute value is already
            // the clockwise screen angle and is used as is.
            var revoluteProjectionAngle = Math.Abs(angleBetween);

            if (angleBetween > 0)
            {
                // A negative north lies above the horizontal, so a pointer above is kept as a
                // negative clockwise angle, e.g. 45 becomes -45.
                if (NorthAngle < 0)
                {
                    revoluteProjectionAngle = -angleBetween;
                }
                else
                {
                    // With a non-negative north angle, positive mouse angles below 180 -
                    // NorthAngle are ignored, so the dial does not jump across the gap; larger
                    // ones are mapped past 180, e.g. 170 becomes 190.
                    var northAngle = 180 - NorthAngle;

                    if (angleBetween < northAngle)
                    {
                        return;
                    }

                    // These two steps give 360 minus angleBetween, the clockwise angle past 180;
                    // e.g. 175 gives 185, which with NorthAngle 10 is clamped to 160.
                    angleBetween = 180 - angleBetween;
                    angleBetween = 180 + angleBetween;
                    revoluteProjectionAngle = Math.Abs(angleBetween);
                }
            }

            var finalAngle = revoluteProjectionAngle;

            // The XOY axis is held between 30 and 150 degrees from the north axis; with NorthAngle
            // 10, a drag to 200 stops at 160 and one to 20 stops at 40.
            if (finalAngle > 150 + NorthAngle)
            {
                finalAngle = 150 + NorthAngle;
                XOYAngle = finalAngle;
            }
            else if (finalAngle < 30 + NorthAngle)
            {
                finalAngle = 30 + NorthAngle;
                XOYAngle = finalAngle;
            }
            else
            {
                XOYAngle = revoluteProjectionAngle;
            }
        }

        /// <summary>
        /// The base handler runs first, so on a north change the base display update and
        /// Recalculate are done before XOYAngle is shifted here.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            switch (e.Property.Name)
            {
                case "YDistortionDisplay":
                    {
                        // Y distortion is held to 20..200. Re-setting the property here re-enters
                        // this handler once with the clamped value, so Recalculate runs for both
                        // the raw and the clamped value.
                        if (YDistortionDisplay < 20)
                        {
                            YDistortionDisplay = 20;
                        }
                        if (YDistortionDisplay > 200)
                        {
                            YDistortionDisplay = 200;
                        }
                        Recalculate();
                        break;
                    }

                case "XOYAngle":
                    // The displayed angle is measured from the north axis, e.g. NorthAngle 10 and
                    // XOYAngle 100 show 90.
                    XOYAngleDisplayRotation = -XOYAngle;
                    XOYAngleDisplay = Math.Abs(NorthAngle - XOYAngle);
                    // The arc rotation depends on north alone: NorthAngle -90 gives 0, and
                    // NorthAngle 0 gives 90.
                    XOYArcRotation = NorthAngle + 90;
                    // The arc sweep equals the displayed angle, which the drag keeps in 30..150.
                    XOYAngleCurveEndAngle = XOYAngleDisplay;
                    break;
                case "NorthAngle":
                    {
                        // When north turns, XOYAngle moves by the same amount so the angle between
                        // the axes stays constant.
                        var oldNorthAngle = Convert.ToDouble(e.OldValue);
                        var difference = NorthAngle - oldNorthAngle;
                        XOYAngle = XOYAngle + difference;
                        break;
                    }

                // Each XOYAngleDisplay change triggers Recalculate, so setting XOYAngle is what
                // makes the projection recompute.
                case "XOYAngleDisplay":
                    // Repeats the rotation from the XOYAngle case. When XOYAngle moves but the
                    // shown difference stays the same, as on a north turn, this case does not run;
                    // the base north handler has already recalculated by then.
                    XOYAngleDisplayRotation = -XOYAngle;
                    Recalculate();
                    break;
            }
        }
    }

    /// <summary>
    /// Parallel dial view model: uses only the base north, incline and distortion dials, with XOY
    /// fixed at north plus 90.
    /// </summary>
    public sealed class ParallelProjectionSettingsViewModel : ProjectionSettingsBaseViewModel
    {
        /// <summary>
        /// Reads display values like the oblique State: a saved ZAngle of 60 gives incline -30 and
        /// reads back as 60.
        /// </summary>
        public ParallelProjectionSettingsState State
        {
            get
            {
                return new ParallelProjectionSettingsState
                           {
                               NorthAngle = NorthAngleDisplay,
                               ZAngle = ZInclineDisplay,
                               ZDistortion = ZDistortionDisplay
                           };
            }
        }

        public ParallelProjectionSettingsViewModel(Action recalculate, ParallelProjectionSettingsState state, FrameworkElement centerPointTop, FrameworkElement centerPointBottom)
            : base(recalculate, centerPointTop, centerPointBottom)
        {
            // Same 90-degree offset as in the oblique model.
            NorthAngle = state.NorthAngle - 90;
            // Compared without rounding, unlike the oblique model; the handler is called by hand
            // because setting the default 0 raises no change.
            if (NorthAngle == 0)
            {
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(NorthAngleProperty, 0, 0));
            }

            // The stored axis angle is kept 90 above the dial incline, so the default 90 gives
            // incline 0, which again needs the handler called by hand.
            ZIncline = state.ZAngle - 90;
            if (ZIncline == 0)
            {
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ZInclineProperty, 0, 0));
            }

            // Assigned last; its change handler clamps to 100..2500 and recalculates.
            ZDistortionDisplay = state.ZDistortion;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first, so NorthAngleDisplayRotation already holds -NorthAngle
            // when it is used below.
            base.OnPropertyChanged(e);

            switch (e.Property.Name)
            {
                case "NorthAngle":
                    // In parallel projection the XOY axis always stays perpendicular to north.
                    XOYAngle = NorthAngle + 90;
                    // This equals 90 minus NorthAngle; e.g. NorthAngle -90 gives 180.
                    XOYAngleDisplayRotation = NorthAngleDisplayRotation + 90;
                    // Recalculate has also run in the base handler, so a north change recalculates
                    // twice here.
                    Recalculate();
                    break;
            }
        }
    }

    /// <summary>
    /// Base view model for the projection dials. Each value has a raw angle set by dragging and
    /// derived display, arc and rotation properties, all updated in OnPropertyChanged. Every change
    /// calls Recalculate, so the delegate must be cheap and tolerate being called during
    /// construction.
    /// </summary>
    public class ProjectionSettingsBaseViewModel : DependencyObject
    {
        public static readonly DependencyProperty NorthAngleProperty = DependencyProperty.Register("NorthAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty NorthAngleDisplayProperty = DependencyProperty.Register("NorthAngleDisplay", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty NorthAngleCurveEndAngleProperty = DependencyProperty.Register("NorthAngleCurveEndAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty NorthAngleCurveStartAngleProperty = DependencyProperty.Register("NorthAngleCurveStartAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty NorthAngleDisplayRotationProperty = DependencyProperty.Register("NorthAngleDisplayRotation", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYAngleProperty = DependencyProperty.Register("XOYAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYAngleDisplayProperty = DependencyProperty.Register("XOYAngleDisplay", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYAngleCurveEndAngleProperty = DependencyProperty.Register("XOYAngleCurveEndAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYAngleCurveStartAngleProperty = DependencyProperty.Register("XOYAngleCurveStartAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XOYAngleDisplayRotationProperty = DependencyProperty.Register("XOYAngleDisplayRotation", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZInclineProperty = DependencyProperty.Register("ZIncline", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZInclineDisplayProperty = DependencyProperty.Register("ZInclineDisplay", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZInclineCurveStartAngleProperty = DependencyProperty.Register("ZInclineCurveStartAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZInclineCurveEndAngleProperty = DependencyProperty.Register("ZInclineCurveEndAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZInclineDisplayRotationProperty = DependencyProperty.Register("ZInclineDisplayRotation", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZDistortionProperty = DependencyProperty.Register("ZDistortion", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZDistortionDisplayProperty = DependencyProperty.Register("ZDistortionDisplay", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZDistortionDisplayRotationProperty = DependencyProperty.Register("ZDistortionDisplayRotation", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XYAngleProperty = DependencyProperty.Register("XYAngle", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty XYAngleDisplayRotationProperty = DependencyProperty.Register("XYAngleDisplayRotation", typeof(double), typeof(ProjectionSettingsBaseViewModel), new PropertyMetadata(0.0));

        [NotNull]
        protected readonly Action Recalculate;

        /// <summary>
        /// The raw values (NorthAngle, XOYAngle, ZIncline, ZDistortion) and NorthAngleDisplay are
        /// rounded to whole numbers on set; the other display, arc and rotation values are stored
        /// as given.
        /// </summary>
        public double NorthAngle { get => (double)GetValue(NorthAngleProperty); set => SetValue(NorthAngleProperty, NumRound(value)); }

        public double NorthAngleDisplay { get => (double)GetValue(NorthAngleDisplayProperty); set => SetValue(NorthAngleDisplayProperty, NumRound(value)); }

        public double NorthAngleCurveStartAngle { get => (double)GetValue(NorthAngleCurveStartAngleProperty); set => SetValue(NorthAngleCurveStartAngleProperty, value); }

        public double NorthAngleCurveEndAngle { get => (double)GetValue(NorthAngleCurveEndAngleProperty); set => SetValue(NorthAngleCurveEndAngleProperty, value); }

        public double NorthAngleDisplayRotation { get => (double)GetValue(NorthAngleDisplayRotationProperty); set => SetValue(NorthAngleDisplayRotationProperty, value); }

        public double XOYAngle { get => (double)GetValue(XOYAngleProperty); set => SetValue(XOYAngleProperty, NumRound(value)); }

        public double XOYAngleDisplay { get => (double)GetValue(XOYAngleDisplayProperty); set => SetValue(XOYAngleDisplayProperty, value); }

        public double XOYAngleCurveStartAngle { get => (double)GetValue(XOYAngleCurveStartAngleProperty); set => SetValue(XOYAngleCurveStartAngleProperty, value); }

        public double XOYAngleCurveEndAngle { get => (double)GetValue(XOYAngleCurveEndAngleProperty); set => SetValue(XOYAngleCurveEndAngleProperty, value); }

        public double XOYAngleDisplayRotation { get => (double)GetValue(XOYAngleDisplayRotationProperty); set => SetValue(XOYAngleDisplayRotationProperty, value); }

        public double ZIncline { get => (double)GetValue(ZInclineProperty); set => SetValue(ZInclineProperty, NumRound(value)); }

        public double ZInclineDisplay { get => (double)GetValue(ZInclineDisplayProperty); set => SetValue(ZInclineDisplayProperty, value); }

        public double ZInclineCurveStartAngle { get => (double)GetValue(ZInclineCurveStartAngleProperty); set => SetValue(ZInclineCurveStartAngleProperty, value); }

        public double ZInclineCurveEndAngle { get => (double)GetValue(ZInclineCurveEndAngleProperty); set => SetValue(ZInclineCurveEndAngleProperty, value); }

        public double ZInclineDisplayRotation { get => (double)GetValue(ZInclineDisplayRotationProperty); set => SetValue(ZInclineDisplayRotationProperty, value); }

        public double ZDistortion { get => (double)GetValue(ZDistortionProperty); set => SetValue(ZDistortionProperty, NumRound(value)); }

        public double ZDistortionDisplay { get => (double)GetValue(ZDistortionDisplayProperty); set => SetValue(ZDistortionDisplayProperty, value); }

        public double ZDistortionDisplayRotation { get => (double)GetValue(ZDistortionDisplayRotationProperty); set => SetValue(ZDistortionDisplayRotationProperty, value); }

        public double XYAngle { get => (double)GetValue(XYAngleProperty); set => SetValue(XYAngleProperty, value); }

        public double XYAngleDisplayRotation { get => (double)GetValue(XYAngleDisplayRotationProperty); set => SetValue(XYAngleDisplayRotationProperty, value); }

        /// <summary>
        /// Pointer positions are taken relative to these pivots: north and XOY around the bottom
        /// one, the incline around the top one.
        /// </summary>
        public FrameworkElement CenterPointTop { get; }

        public FrameworkElement CenterPointBottom { get; }

        public ICommand YNorthMouseMoveCommand { get; }

        public ICommand ZInclineMouseMoveCommand { get; }

        /// <summary>
        /// Throws ArgumentNullException for any null argument. The shown subclasses assign their
        /// raw angles only after this runs, so these fields are set before any handler can fire.
        /// </summary>
        protected ProjectionSettingsBaseViewModel([NotNull] Action recalculate, [NotNull] FrameworkElement centerPointTop, FrameworkElement centerPointBottom)
        {
            Recalculate = recalculate ?? throw new ArgumentNullException(nameof(recalculate));

            CenterPointTop = centerPointTop ?? throw new ArgumentNullException(nameof(centerPointTop));

            CenterPointBottom = centerPointBottom ?? throw new ArgumentNullException(nameof(centerPointBottom));

            // The lambdas ignore k; each handler reads the pointer itself.
            YNorthMouseMoveCommand = new Root.RelayCommand(k => YNorthMouseMove(k));

            ZInclineMouseMoveCommand = new Root.RelayCommand(k => ZInclineMouseMove(k));
        }

        /// <summary>
        /// Incline is held between -90 and 0, so ZInclineDisplay stays between 0 and 90.
        /// </summary>
        private void ZInclineMouseMove(object c)
        {
            // Around the top pivot, the allowed -90..0 is the quarter from straight up to straight
            // right.
            var angle = GetAngleBetweenMouseAndPoint(CenterPointTop);

            if (angle < -90)
            {
                ZIncline = -90;
            }
            else if (angle > 0)
            {
                ZIncline = 0;
            }
            else
            {
                ZIncline = angle;
            }
        }

        /// <summary>
        /// There is no clamping here, so north can point in any direction; the handler maps the
        /// -180..180 angle to the displayed 0..360 value.
        /// </summary>
        private void YNorthMouseMove(object c)
        {
            var angle = GetAngleBetweenMouseAndPoint(CenterPointBottom);

            NorthAngle = angle;
        }

        /// <summary>
        /// Returns the clockwise screen angle, in degrees, from the positive X direction to the
        /// pointer, since screen Y grows downward: a pointer right of the pivot gives 0, below
        /// gives 90 and above gives -90. Mouse.GetPosition measures from the element's top-left
        /// corner, so that corner is the pivot.
        /// </summary>
        protected static double GetAngleBetweenMouseAndPoint(IInputElement centerPoint)
        {
            // Only the direction of this reference vector matters; its length does not change the
            // angle.
            var yAxisVector = new Point(320, 0);

            var mousePos = Mouse.GetPosition(centerPoint);

            var angleBetween = AngleBetween(mousePos, yAxisVector);

            // This flips the sign of the angle, except that -180 and 180 both give -180.
            return angleBetween < 0 ? Math.Abs(angleBetween) : -angleBetween;
        }

        /// <summary>
        /// Signed angle in degrees from vector2 to vector1, in -180..180, using the 2D cross
        /// product as sine and the dot product as cosine in Atan2.
        /// </summary>
        protected static double AngleBetween(Point vector1, Point vector2)
        {
            var sine = (vector1.X * vector2.Y) - (vector2.X * vector1.Y);

            var cosine = (vector1.X * vector2.X) + (vector1.Y * vector2.Y);

            // Example: vector1 (0, -10) and vector2 (320, 0) give sine 3200 and cosine 0, so the
            // result is 90.
            return Math.Atan2(sine, cosine) * (180 / Math.PI);
        }

        /// <summary>
        /// Whole degrees with halves rounded away from zero, e.g. 2.5 becomes 3 and -2.5 becomes
        /// -3.
        /// </summary>
        protected static double NumRound(double num)
        {
            return Math.Round(num, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Base reactions for north, incline and distortion; the subclasses call this first and
        /// then add their own cases.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            switch (e.Property.Name)
            {
                case "NorthAngle":
                    {
                        if (NorthAngle <= 0 && NorthAngle >= -90)
                        {
                            // Converts the dial angle to a 0..360 arc sweep: -30 gives 60, and
                            // -120 gives 330 rather than -30. Values below -180 leave the previous
                            // sweep in place.
                            NorthAngleCurveEndAngle = NorthAngle + 90;
                        }

                        if (NorthAngle < -90 && NorthAngle >= -180)
                        {
                            NorthAngleCurveEndAngle = NorthAngle + 450;
                        }

                        if (NorthAngle > 0)
                        {
                            NorthAngleCurveEndAngle = NorthAngle + 90;
                        }

                        // NorthAngleDisplay copies the sweep, and State saves that value.
                        NorthAngleDisplayRotation = -NorthAngle;
                        NorthAngleDisplay = NorthAngleCurveEndAngle;
                        Recalculate();
                        break;
                    }

                case "ZIncline":
                    {
                        // The drag keeps ZIncline in -90..0, so XYAngle stays in 0..90; the other
                        // branches below are reached only through values set from a state.
                        // Example: ZIncline -30 gives XYAngle 60, curve end 60,
                        // XYAngleDisplayRotation -60, ZInclineDisplayRotation 30, ZInclineDisplay
                        // 60 and ZDistortionDisplayRotation -150.
                        XYAngle = ZIncline + 90;
                        if (ZIncline <= 0 && ZIncline >= -90)
                        {
                            ZInclineCurveEndAngle = ZIncline + 90;
                        }

                        if (ZIncline < -90 && ZIncline >= -180)
                        {
                            ZInclineCurveEndAngle = ZIncline + 450;
                        }

                        if (ZIncline > 0)
                        {
                            ZInclineCurveEndAngle = ZIncline + 90;
                        }

                        XYAngleDisplayRotation = -XYAngle;
                        ZInclineDisplayRotation = -ZIncline;
                        ZInclineDisplay = 90 - Math.Abs(ZIncline);
                        ZDistortionDisplayRotation = -(ZIncline + 180);
                        Recalculate();
                        break;
                    }

                case "ZDistortionDisplay":
                    {
                        // Z distortion is held to 100..2500; re-setting re-enters this handler
                        // once with the clamped value.
                        ZDistortionDisplay = Math.Max(ZDistortionDisplay, 100);
                        ZDistortionDisplay = Math.Min(ZDistortionDisplay, 2500);
                        // After a clamp, both the nested call and this one run Recalculate.
                        Recalculate();
                        break;
                    }
            }
        }
    }
}
