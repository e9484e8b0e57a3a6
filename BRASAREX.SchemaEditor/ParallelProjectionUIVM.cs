/*
 * Holds the editable state of the parallel projection dialog: three preset overhead angles plus a
 * user-defined entry, the selected angle in degrees and the OZ distortion in percent. The current
 * values come from IoC.Geolocation. Picking an entry copies its angle, while typing an angle
 * re-matches the list through SelectProjection. Save converts the values to radians and a fraction
 * and applies them with SetParallelProjectionCommand.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Linq;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Параллельная проекция.
	/// </summary>
	internal class ParallelProjectionUIVM : ViewModelBase
	{
		private readonly SmartCollection<ParallelProjectionVM> _projections = new SmartCollection<ParallelProjectionVM>();
		private double _selectedAngle;
		/// <summary>
		/// This holds the geolocation's OZ factor in percent, read when the instance is created;
		/// for example, 1.2 is shown as 120.
		/// </summary>
		private double _selectedOZDistortion = IoC.Geolocation.OZDistortion * 100;

		/// <summary>
		/// Дефолтный UI.
		/// </summary>
		public static ParallelProjectionUIVM Default { get; private set; }

		/// <summary>
		/// "Горизонтальная проекция".
		/// </summary>
		public ParallelProjectionVM HorizontalProjection { get; } = new ParallelProjectionVM(IoC.LanguageIsEnglish ? @"Horizontal projection" : @"Горизонтальная проекция", 90);

		/// <summary>
		/// "Изометрическая проекция".
		/// </summary>
		public ParallelProjectionVM IsometricProjection { get; } = new ParallelProjectionVM(IoC.LanguageIsEnglish ? @"Isometric projection" : @"Изометрическая проекция", 35.26);

		/// <summary>
		/// "Диметрическая проекция".
		/// </summary>
		public ParallelProjectionVM DimetricProjection { get; } = new ParallelProjectionVM(IoC.LanguageIsEnglish ? @"Dimetric projection" : @"Диметрическая проекция", 20.70);

		/// <summary>
		/// "Пользовательская проекция".
		/// </summary>
		public ParallelProjectionVM UserDefinedProjection { get; } = new ParallelProjectionVM(IoC.LanguageIsEnglish ? @"User-defined projection" : @"Пользовательская проекция", 90);

		/// <summary>
		/// Инициализирует UI.
		/// </summary>
		public ParallelProjectionUIVM()
		{
            // Default refers to the most recently constructed instance.
            Default = this;
			PopulateProjections();
		}

		/// <summary>
		/// Проекции.
		/// </summary>
		public ReadOnlyObservableCollection<ParallelProjectionVM> Projections => new ReadOnlyObservableCollection<ParallelProjectionVM>(_projections);

		/// <summary>
		/// Выбранный угол.
		/// </summary>
		public double SelectedAngle
		{
			get => _selectedAngle;
			set
			{
                // Angles outside ParallelProjectionVM's 5–90° range are dropped without
                // notification.
                if (value < ParallelProjectionVM.MinAngle)
                    return;

                if (value > ParallelProjectionVM.MaxAngle)
                    return;

                this._selectedAngle = value;
				this.SelectProjection(value);
                this.RaisePropertyChanged(() => this.SelectedAngle);
			}
		}

		/// <summary>
		/// Искажение вдоль оси OZ.
		/// </summary>
		public double SelectedOZDistortion
		{
			get => _selectedOZDistortion;
			set
			{
				// The accepted range is 1 to 10000 percent, which becomes a factor from 0.01 to
				// 100 after Save divides by 100.
				if (value < 1)
					return;

				if (value > 10000)
					return;

				this._selectedOZDistortion = value;
				this.RaisePropertyChanged(() => this.SelectedOZDistortion);
			}
		}

		/// <summary>
		/// Matches on the _selectedAngle field, which SelectedAngle sets to the same value just
		/// before the call. The tolerance is 0.01°, so 35.265 selects the isometric preset, while
		/// 40 selects the user-defined entry, which then holds 40.
		/// </summary>
		private void SelectProjection(double overheadAngle)
		{
			this._selectedProjection = this._projections.FirstOrDefault(p => Math.Abs(p.OverheadAngle - this._selectedAngle) < 0.01);
			if (this._selectedProjection == null)
			{
                this._selectedProjection = this.UserDefinedProjection;
				this.UserDefinedProjection.OverheadAngle = overheadAngle;
            }
			this.RaisePropertyChanged(() => this.SelectedProjection);
		}

		/// <summary>
		/// Выбранная проекция.
		/// </summary>
		public ParallelProjectionVM SelectedProjection
		{
			get => _selectedProjection;
			set
			{
				if (value == null)
					return;

				if (_selectedProjection == value)
					return;

                // The field is written directly so SelectProjection does not run and override the
                // entry that was picked.
                this._selectedAngle = value.OverheadAngle;

				this._selectedProjection = value;

				this.RaisePropertyChanged(() => this.SelectedAngle);
				this.RaisePropertyChanged(() => this.SelectedProjection);
			}
		}

		/// <summary>
		/// Старый угол наклона.
		/// </summary>
		public double OldOverheadAngle { get; private set; }

		private void PopulateProjections()
		{
			this._projections.Clear();

			double overheadAngle = IoC.Geolocation.OverheadAngle.FromRadiansToDegrees();
			this.OldOverheadAngle = overheadAngle;

			// Presets precede the user-defined entry, whose default of 90° equals the horizontal
			// preset. Because the first match wins, horizontal is chosen in that case.
			this._projections.Add(this.HorizontalProjection);
			this._projections.Add(this.DimetricProjection);
			this._projections.Add(this.IsometricProjection);
			this._projections.Add(this.UserDefinedProjection);
            this.UserDefinedProjection.OverheadAngle = overheadAngle;

            // Selects the matching entry. An angle outside 5–90° is ignored, which leaves no
            // projection selected and the angle at 0.
            this.SelectedAngle = overheadAngle;
		}

		/// <summary>
		/// Применяет параметры проекций.
		/// </summary>
		internal void Save()
		{
			double radians = this.SelectedAngle.FromDegreesToRadians();
			// Converts percent to a factor; for example, 250 becomes 2.5.
			double oz = this.SelectedOZDistortion / 100;

			// TransformRibs is false when no projection-type form view model exists.
			SetParallelProjectionCommand command = new SetParallelProjectionCommand(radians, oz) { TransformRibs = ProjectionTypeFormVM.Default?.RotateAirways ?? false };
			command.Execute().Register();
		}

		private ParallelProjectionVM _selectedProjection;
	}
}
