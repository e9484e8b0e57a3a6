using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель вида проекций.
	/// </summary>
	internal class ObliqueProjectionVM : ViewModelBase
	{
        /// <summary>
        /// Минимальный угол.
        /// </summary>
        public const double MinAngle = 5;

        /// <summary>
        /// Максимальный угол.
        /// </summary>
        public const double MaxAngle = 175;

        /// <summary>
        /// Создает модель проекции.
        /// </summary>
        /// <param name="displayName">Название проекции.</param>
        /// <param name="oyAngle">Угол между OY и OX.</param>
        /// <param name="oyDistortion">Искажение вдоль OY.</param>
        public ObliqueProjectionVM(string displayName, double oyAngle, double oyDistortion)
		{
			// Presets are checked against the same ranges as the setters: angle 5..175 degrees,
			// distortion above 0 and at most 100 percent.
			if (displayName == null)
				throw new ArgumentNullException(nameof(displayName));

            if (oyAngle < MinAngle)
                throw new ArgumentOutOfRangeException(nameof(oyAngle));

            if (oyAngle > ObliqueProjectionVM.MaxAngle)
                throw new ArgumentOutOfRangeException(nameof(oyAngle));

            if (oyDistortion <= 0)
				throw new ArgumentOutOfRangeException(nameof(oyDistortion));

            if (oyDistortion > 100)
                throw new ArgumentOutOfRangeException(nameof(oyDistortion));

            DisplayName = displayName;
			this._oyAngle = oyAngle;
			this._oyDistortion = oyDistortion;
		}

		/// <summary>
		/// Название проекции.
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// Выбранный угол.
		/// </summary>
		public double OYAngle
		{
			get => _oyAngle;
			set
			{
                // The setter never throws; out-of-range values are dropped and no change
                // notification is raised.
                if (value < ObliqueProjectionVM.MinAngle)
					return;

                if (value > ObliqueProjectionVM.MaxAngle)
					return;

				this._oyAngle = value;
                this.RaisePropertyChanged(() => this.OYAngle);
			}
		}

		/// <summary>
		/// Выбранное искажение.
		/// </summary>
		public double OYDistortion
		{
			get => _oyDistortion;
			set
			{
				if (value <= 0)
					return;

				if (value > 100)
					return;

				this._oyDistortion = value;
				this.RaisePropertyChanged(() => this.OYDistortion);
			}
		}

		private double _oyAngle;
		private double _oyDistortion;
	}
}
