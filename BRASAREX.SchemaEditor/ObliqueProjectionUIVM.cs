/*
 * Holds the editable state of the oblique projection dialog: twelve preset projections plus one
 * user-defined entry, the selected OY angle in degrees, and the OY and OZ distortions in percent.
 * PopulateProjections loads the current values from IoC.Geolocation, converting radians to degrees
 * and fractions to percent, and fills the list. Picking an entry from the list copies its numbers
 * into the selected values. Typing a number instead re-matches the list through SelectProjection,
 * which falls back to the user-defined entry. Save converts the values back and applies them
 * through SetObliqueProjectionCommand.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Linq;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Косоугольная проекция.
	/// </summary>
	internal class ObliqueProjectionUIVM : ViewModelBase
	{
		/// <summary>
		/// Presets come first and the user-defined entry last. SelectProjection takes the first
		/// match, so a preset wins when the user-defined entry holds the same numbers; for example,
		/// its default of 45°/100 equals Isometric45.
		/// </summary>
		private readonly SmartCollection<ObliqueProjectionVM> _projections = new SmartCollection<ObliqueProjectionVM>();
        /// <summary>
        /// These are the backing values for the selected angle in degrees and the distortion in
        /// percent. SelectedProjection writes them directly, bypassing the range checks in the
        /// public setters.
        /// </summary>
        private double _selectedOYAngle;
        private double _selectedOYDistortion;

		/// <summary>
		/// Дефолтный UI.
		/// </summary>
		public static ObliqueProjectionUIVM Default { get; private set; }

        /// <summary>
        /// "Изометрическая проекция (30°)".
        /// </summary>
        public ObliqueProjectionVM Isometric30Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (30°)" : @"Изометрическая проекция (30°)", 30, 100);

        /// <summary>
        /// "Изометрическая проекция (45°)".
        /// </summary>
        public ObliqueProjectionVM Isometric45Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (45°)" : @"Изометрическая проекция (45°)", 45, 100);

        /// <summary>
        /// "Изометрическая проекция (60°)".
        /// </summary>
        public ObliqueProjectionVM Isometric60Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (60°)" : @"Изометрическая проекция (60°)", 60, 100);

        /// <summary>
        /// "Изометрическая проекция (120°)".
        /// </summary>
        public ObliqueProjectionVM Isometric120Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (120°)" : @"Изометрическая проекция (120°)", 120, 100);

        /// <summary>
        /// "Изометрическая проекция (135°)".
        /// </summary>
        public ObliqueProjectionVM Isometric135Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (135°)" : @"Изометрическая проекция (135°)", 135, 100);

        /// <summary>
        /// "Изометрическая проекция (150°)".
        /// </summary>
        public ObliqueProjectionVM Isometric150Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection (150°)" : @"Изометрическая проекция (150°)", 150, 100);

        /// <summary>
        /// "Диметрическая проекция (30°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric30Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (30°)" : @"Диметрическая проекция (30°)", 30, 50);

        /// <summary>
        /// "Диметрическая проекция (45°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric45Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (45°)" : @"Диметрическая проекция (45°)", 45, 50);

        /// <summary>
        /// "Диметрическая проекция (60°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric60Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (60°)" : @"Диметрическая проекция (60°)", 60, 50);

        /// <summary>
        /// "Диметрическая проекция (120°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric120Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (120°)" : @"Диметрическая проекция (120°)", 120, 50);

        /// <summary>
        /// "Диметрическая проекция (135°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric135Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (135°)" : @"Диметрическая проекция (135°)", 135, 50);

        /// <summary>
        /// "Диметрическая проекция (150°)".
        /// </summary>
        public ObliqueProjectionVM Dimetric150Projection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection (150°)" : @"Диметрическая проекция (150°)", 150, 50);

        /// <summary>
        /// "Пользовательская проекция".
        /// </summary>
        public ObliqueProjectionVM UserDefinedProjection { get; } = new ObliqueProjectionVM(IoC.LanguageIsEnglish ? @"User-defined projection" : @"Пользовательская проекция", 45, 100);

        /// <summary>
        /// Инициализирует UI.
        /// </summary>
        public ObliqueProjectionUIVM(CheckBox cbLayerElevationDisplay = null)
		{
            // This must be stored before PopulateProjections runs, because it disables this
            // checkbox for a parallel projection type. A null checkbox simply skips that step.
            CbLayerElevationDisplay = cbLayerElevationDisplay;
            // Default refers to the most recently constructed instance.
            Default = this;
			PopulateProjections();
		}

        public CheckBox CbLayerElevationDisplay;

        /// <summary>
        /// Проекции.
        /// </summary>
        public ReadOnlyObservableCollection<ObliqueProjectionVM> Projections => new ReadOnlyObservableCollection<ObliqueProjectionVM>(_projections);

        /// <summary>
        /// Выбранная проекция.
        /// </summary>
        public ObliqueProjectionVM SelectedProjection
        {
            get => _selectedProjection;
            set
            {
                // Null and reselecting the current entry are both ignored, so no notifications are
                // raised for them.
                if (value == null)
                    return;

                if (_selectedProjection == value)
                    return;

                // The fields are written directly rather than through SelectedOYAngle and
                // SelectedOYDistortion, so SelectProjection does not run and replace the entry the
                // user has just picked.
                this._selectedOYAngle = value.OYAngle;
                this._selectedOYDistortion = value.OYDistortion;

                this._selectedProjection = value;

                this.RaisePropertyChanged(() => this.SelectedOYAngle);
                this.RaisePropertyChanged(() => this.SelectedOYDistortion);
                this.RaisePropertyChanged(() => this.SelectedProjection);
            }
        }

        /// <summary>
        /// Finds the first entry whose angle is within 0.01° and whose distortion is within 0.001
        /// of the given pair; for example, 45.004° and 50 picks Dimetric45. With no match, such as
        /// 45° and 70, the user-defined entry is selected and overwritten with 45/70. The
        /// notification is raised even when the selection did not change.
        /// </summary>
        private void SelectProjection(double oyAngle, double oyDistortion)
        {
            this._selectedProjection = this._projections.FirstOrDefault(p => Math.Abs(p.OYAngle - oyAngle) < 0.01 && Math.Abs(p.OYDistortion - oyDistortion) < 0.001);
            if (this._selectedProjection == null)
            {
                this._selectedProjection = this.UserDefinedProjection;
                // Its setters silently ignore values outside 5–175° and (0, 100], so an
                // out-of-range part keeps its previous value.
                this.UserDefinedProjection.OYAngle = oyAngle;
                this.UserDefinedProjection.OYDistortion = oyDistortion;
            }
            this.RaisePropertyChanged(() => this.SelectedProjection);
        }

        /// <summary>
        /// Выбранный угол наклона OY.
        /// </summary>
        public double SelectedOYAngle
        {
            get => _selectedOYAngle;
            set
            {
                // Values outside ObliqueProjectionVM's 5–175° range are dropped without
                // notification, leaving the previous angle in place.
                if (value < ObliqueProjectionVM.MinAngle)
                    return;

                if (value > ObliqueProjectionVM.MaxAngle)
                    return;

                this._selectedOYAngle = value;
                // This re-matches with the current distortion, so typing a preset's exact numbers
                // selects that preset.
                this.SelectProjection(value, this.SelectedOYDistortion);

                this.RaisePropertyChanged(() => this.SelectedOYAngle);
            }
        }

        /// <summary>
        /// Выбранное искажение OY.
        /// </summary>
        public double SelectedOYDistortion
        {
            get => _selectedOYDistortion;
            set
            {
                // The accepted range is (0, 100] percent, the same as for the projection entries;
                // Save divides it by 100.
                if (value <= 0) 
                    return;

                if (value > 100)
                    return;

                this._selectedOYDistortion = value;
                this.SelectProjection(this.SelectedOYAngle, value);
                this.RaisePropertyChanged(() => this.SelectedOYDistortion);
            }
        }

        public bool LayerElevationDisplay
        {
            get => _layerElevationDisplay;
            set
            {
                // Unlike the other settings, which take effect only in Save, this one is written
                // to IoC.Geolocation on every set.
                IoC.Geolocation.LayerElevationsDisplay = value;
                this._layerElevationDisplay = value;
            }
        }

        /// <summary>
        /// Искажение вдоль оси OZ.
        /// </summary>
        public double SelectedOZDistortion
        {
            get => _ozDistortion;
            set
            {
                // Only the positive lower bound is checked here; there is no upper limit.
                if (value <= 0)
                    return;

                this._ozDistortion = value;
                this.RaisePropertyChanged(() => this.SelectedOZDistortion);
            }
        }

        private bool _layerElevationDisplay;
        private ObliqueProjectionVM _selectedProjection;

        /// <summary>
        /// This is read from IoC.Geolocation when the instance is created and held in percent, and
        /// Save divides it by 100 again. For example, a stored 1.5 shows as 150.
        /// </summary>
        private double _ozDistortion = IoC.Geolocation.OZDistortion * 100;

        /// <summary>
        /// Старый угол наклона OY.
        /// </summary>
        public double OldOYAngle { get; private set; }

        /// <summary>
        /// Старое искажение вдоль OY.
        /// </summary>
        public double OldOYDistortion { get; private set; }

        public bool LayerElevationDisplayEnabled;

        /// <summary>
        /// Clearing first means the list holds the thirteen entries exactly once, even if this runs
        /// again.
        /// </summary>
        private void PopulateProjections()
        {
            _projections.Clear();

            // The flag is loaded through the property, whose setter writes the same value straight
            // back to IoC.Geolocation.
            this.LayerElevationDisplay = IoC.Geolocation.LayerElevationsDisplay;
            if (IoC.Geolocation.ProjectionType == ProjectionTypes.Parallel)
            {
                if (this.CbLayerElevationDisplay != null)
                    this.CbLayerElevationDisplay.IsEnabled = false;
            }

            // Geolocation keeps the angle in radians and the distortion as a fraction, while the
            // dialog works in degrees and percent; for example, 0.5 becomes 50.
            double oyAngle = IoC.Geolocation.OYAngle.FromRadiansToDegrees();
            // These are snapshots of the values taken before any edit in this dialog.
            this.OldOYAngle = oyAngle;

            double distortion = IoC.Geolocation.OYDistortion * 100.0;
            this.OldOYDistortion = distortion;

			this._projections.Add(this.Isometric30Projection);
            this._projections.Add(this.Isometric45Projection);
            this._projections.Add(this.Isometric60Projection);
            this._projections.Add(this.Isometric120Projection);
            this._projections.Add(this.Isometric135Projection);
            this._projections.Add(this.Isometric150Projection);

            this._projections.Add(this.Dimetric30Projection);
            this._projections.Add(this.Dimetric45Projection);
            this._projections.Add(this.Dimetric60Projection);
            this._projections.Add(this.Dimetric120Projection);
            this._projections.Add(this.Dimetric135Projection);
            this._projections.Add(this.Dimetric150Projection);

            this._projections.Add(this.UserDefinedProjection);    
            // The user-defined entry starts with the current values. If they are out of range, its
            // setters keep 45°/100.
            this.UserDefinedProjection.OYAngle = oyAngle;
            this.UserDefinedProjection.OYDistortion = distortion;

            // The order matters here. When the angle is set, the selected distortion is still 0,
            // so SelectProjection finds no preset and falls back to the user-defined entry. The
            // distortion assignment then re-matches with both real values and makes the final
            // choice. An angle outside 5–175° is ignored, leaving the selected angle at 0.
            this.SelectedOYAngle = oyAngle;
            this.SelectedOYDistortion = distortion;
        }

        /// <summary>
        /// Применяет параметры проекций.
        /// </summary>
        public void Save()
        {
            // Converts back to the geolocation's units, degrees to radians and percent to
            // fractions; for example, 50 becomes 0.5. TransformRibs follows the projection-type
            // form's RotateAirways option and is false when no such form view model exists.
            SetObliqueProjectionCommand command = new SetObliqueProjectionCommand(
                this.SelectedOYAngle.FromDegreesToRadians(),
                this.SelectedOYDistortion / 100,
                this.SelectedOZDistortion / 100)
            { TransformRibs = ProjectionTypeFormVM.Default?.RotateAirways ?? false };

            // Runs the command and calls Register on the result returned by Execute.
            command.Execute().Register();
        }
    }
}
