/*
 * Runs a dialog window where the user edits oblique or parallel projection settings on a clone of
 * the given state. Changing IsObliqueProjection first writes the current view model's state back
 * into ProjectionState. It then swaps in a view model of the other kind, built over the matching
 * part of that state, and recalculates the cube. Each view model gets CalculatePoints as a
 * callback. Save writes the state back once more before closing with a true DialogResult.
 */
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;

namespace BRASAREX.UI.Controls
{
    public partial class ProjectionSettings : Window
    {
        public static readonly DependencyProperty IsObliqueProjectionProperty =
            DependencyProperty.Register(nameof(IsObliqueProjection), typeof(bool), typeof(ProjectionSettings), new PropertyMetadata(false));

        public static readonly DependencyProperty ProjectionViewModelProperty =
            DependencyProperty.Register(nameof(ProjectionViewModel), typeof(ProjectionSettingsBaseViewModel), typeof(ProjectionSettings), new PropertyMetadata(null));

        public bool IsObliqueProjection
        {
            get { return (bool)GetValue(IsObliqueProjectionProperty); }
            set { SetValue(IsObliqueProjectionProperty, value); }
        }

        public ProjectionSettingsBaseViewModel ProjectionViewModel
        {
            get { return (ProjectionSettingsBaseViewModel)GetValue(ProjectionViewModelProperty); }
            set { SetValue(ProjectionViewModelProperty, value); }
        }

        public ProjectionCube Cube { get; }

        public ProjectionSettingsState ProjectionState { get; }

        /// <summary>
        /// Throws on a null state, and the result of Clone must be a ProjectionSettingsState or the
        /// cast throws.
        /// </summary>
        public ProjectionSettings([NotNull] ICloneable projectionState, ProjectionTypes initialProjection)
        {
            if (projectionState == null)
            {
                throw new ArgumentNullException(nameof(projectionState));
            }
            ProjectionState = (ProjectionSettingsState)projectionState.Clone();
            Cube = new ProjectionCube(new CalculationPointsService());
            Title = IoC.LanguageIsEnglish ? "Projection Settings" : "Настройки проекции";
            InitializeComponent();
            // The property starts false, and change handling runs only when the value actually
            // changes, so setting true first guarantees a view model gets created. For Oblique,
            // the first assignment builds it; for Parallel, the second switches from true to false
            // and replaces it.
            IsObliqueProjection = true;
            IsObliqueProjection = (initialProjection == ProjectionTypes.Oblique);
            CalculatePoints();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            switch (e.Property.Name)
            {
                case nameof(IsObliqueProjection):
                {
                    // Saves edits from the outgoing view model before it is replaced; on the first
                    // switch there is none yet.
                    UpdateProjectionState();
                    if (IsObliqueProjection)
                    {
                        ProjectionViewModel = new ObliqueProjectionSettingsViewModel(CalculatePoints, ProjectionState.Oblique, CenterPointObliqueTop, CenterPointObliqueBottom);
                    }
                    else
                    {
                        ProjectionViewModel = new ParallelProjectionSettingsViewModel(CalculatePoints, ProjectionState.Parallel, CenterPointParallelTop, CenterPointParallelBottom);
                    }
                    CalculatePoints();
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the active view model's State into the matching slot of ProjectionState; does
        /// nothing without a view model and throws for an unknown view model type.
        /// </summary>
        private void UpdateProjectionState()
        {
            if (ProjectionViewModel != null)
            {
                switch (ProjectionViewModel)
                {
                    case ObliqueProjectionSettingsViewModel p:
                        ProjectionState.Oblique = p.State;
                        break;
                    case ParallelProjectionSettingsViewModel p:
                        ProjectionState.Parallel = p.State;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(ProjectionViewModel));
                }
            }
        }

        /// <summary>
        /// Does nothing until a view model exists; otherwise maps its display values into
        /// ProjectionParameters and hands them to Cube.
        /// </summary>
        private void CalculatePoints()
        {
            ProjectionParameters ConstructProjectionParameters()
            {
                // Only the oblique view model has a Y distortion, so parallel projections send 0.
                var yDistortion = 0.0;
                if (ProjectionViewModel is ObliqueProjectionSettingsViewModel p)
                {
                    yDistortion = p.YDistortionDisplay;
                }
                // For oblique projections the XOY angle is mirrored, so a displayed 45 becomes 180
                // - 45 = 135; parallel projections pass it unchanged.
                return new ProjectionParameters
                {
                    OverheadAngle = ProjectionViewModel.ZInclineDisplay,
                    OZDistortion = ProjectionViewModel.ZDistortionDisplay,
                    OYDistortion = yDistortion,
                    GroundRotationAngle = ProjectionViewModel.NorthAngleDisplay,
                    XOYAngle = IsObliqueProjection ? 180 - ProjectionViewModel.XOYAngleDisplay : ProjectionViewModel.XOYAngleDisplay,
                    IsObliqueProjection = IsObliqueProjection
                };
            }

            if (ProjectionViewModel == null)
            {
                return;
            }
            Cube.CalculatePoints(ConstructProjectionParameters());
        }

        private void ProjectionSettings_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes back the active view model's state so ProjectionState holds the latest edits when
        /// the dialog reports success.
        /// </summary>
        private void Save(object sender, RoutedEventArgs e)
        {
            UpdateProjectionState();
            DialogResult = true;
            Close();
        }
    }
}
