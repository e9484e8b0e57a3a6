using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель вида проекций.
	/// </summary>
	internal class ParallelProjectionVM : ViewModelBase
	{
        /// <summary>
        /// Минимальный угол.
        /// </summary>
        public const double MinAngle = 5;

        /// <summary>
        /// Максимальный угол.
        /// </summary>
        public const double MaxAngle = 90;

		/// <summary>
		/// Создает модель проекции.
		/// </summary>
		/// <param name="displayName">Название проекции.</param>
		/// <param name="overheadAngle">Угол наклона.</param>
		public ParallelProjectionVM(string displayName, double overheadAngle)
		{
			if (displayName == null)
				throw new ArgumentNullException(nameof(displayName));

            // Presets must lie within 5..90 degrees, or construction throws.
            if (overheadAngle < MinAngle)
                throw new ArgumentOutOfRangeException(nameof(overheadAngle));

            if (overheadAngle > ParallelProjectionVM.MaxAngle) 
				throw new ArgumentOutOfRangeException(nameof(overheadAngle));

			DisplayName = displayName;
			_overheadAngle = overheadAngle;
		}

		/// <summary>
		/// Название проекции.
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// Выбранный угол.
		/// </summary>
		public double OverheadAngle
		{
			get => _overheadAngle;
			set
			{
				// The setter never throws; out-of-range values are dropped and no change
				// notification is raised.
				if (value < ParallelProjectionVM.MinAngle)
					return;

                if (value > ParallelProjectionVM.MaxAngle)
					return;

				_overheadAngle = value;
                this.RaisePropertyChanged(() => this.OverheadAngle);
			}
		}

		private double _overheadAngle;
	}
}
