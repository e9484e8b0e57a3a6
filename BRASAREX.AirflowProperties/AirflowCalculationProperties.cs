using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
	{
	/// <summary>
	/// Класс, представляющий данные для свойств проектов в Воздушных сетях.
	/// </summary>
	public class AirflowCalculationProperties
		{
		private static AirflowCalculationProperties _default;

		/// <summary>
		/// Значение атмосферной температуры по умолчанию.
		/// Constants the default value for atmospheric temperature.
		/// </summary>
		public const Double AirflowStabilityDefaultTemperature = 20;

		/// <summary>
		/// Максимальная ошибка при расчете.
		/// </summary>
		private Double _maxError;

		/// <summary>
		/// Максимальное число итераций при расчете.
		/// </summary>
		private Int32 _maxIterationCount;

		private double _contourFlowMethodFactorStep;

		private double _fireTemperature;

		private String _calculationMethod;

		static AirflowCalculationProperties()
			{
			// Creating a new scene resets the shared settings to their defaults; reloading an
			// existing scene keeps the current instance.
			IoC.Scene.SceneReloaded += (o, e) => { if (e.IsCreated) _default = new AirflowCalculationProperties(); };
			}
		/// <summary>
		/// Initializes a new instance of the <see cref="AirflowCalculationProperties" /> class.
		/// </summary>
		public AirflowCalculationProperties()
			{
			SetDefaults();
			}

		private void SetDefaults()
			{
			// Defaults go through the property setters, so each must lie in that setter's allowed
			// range, e.g. the step 1.1 is inside [1.01, 1.5].
			MaxError = 0.0001;
			MaxIterationCount = 50000;
			ContourFlowMethodFactorStep = 1.1;
            UseSeals = true;
			UseVentWindowBulkheads = true;
			UseHeaters = true;
            UseVisibleRibsOnly = false;
			SetDirectionRibsOnExpenses = true;
            CalculateByMilestoneSelection = true;
            CheckingRecirculation = false;
            CalculateGasEmission = false;

			CalculateLocalResistances = false;
			CalculateAirWeights = false;

			AtmosphereTemperature = AirflowStabilityDefaultTemperature;
		    }

		/// <summary>
		/// Поддержка паттерна сингелтон, возвращает экземпляр класса.
		/// </summary>
		public static AirflowCalculationProperties Default => _default ?? (_default = new AirflowCalculationProperties());

	    /// <summary>
		/// Gets or sets the calculation method.
		/// </summary>
		/// <value>
		/// The calculation method.
		/// </value>
		public String CalculationMethod
			{
			get { return _calculationMethod; }

			set
				{
				// Null is ignored so the previous method stays selected; the initial value is null
				// until set.
				if (value == null)
					{
					return;
					}

				_calculationMethod = value;
				}
			}

		/// <summary>
		/// Finds the calculation method.
		/// </summary>
		/// <returns>IAirCalculationMethod.</returns>
		public IAirCalculationMethod FindCalculationMethod()
			{
			// Any unrecognised or null name falls back to MkrMethod, so this never returns null.
			switch (CalculationMethod)
				{
				case "Cross":
					return new AndriashevMethod();

				case "Mkr":
					return new MkrMethod();

				default:
					return new MkrMethod();
				}
			}

		/// <summary>
		/// Максимальная ошибка.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Брошено, когда устанавливаемое значение меньше нуля.</exception>
		public Double MaxError
			{
			get { return _maxError; }

			set
				{
				// Zero is accepted; only negative values throw.
				if (value < 0)
					{
					throw new ArgumentOutOfRangeException(nameof(value));
					}

				_maxError = value;
				}
			}

		/// <summary>
		/// Получает или задает значение фактора шага распределения потока для метода расчета ContourFlowMethod. 
		/// </summary>
		/// <value>
		/// The contour flow method factor step.
		/// </value>
		/// <exception cref="System.ArgumentOutOfRangeException">Поддерживаемый диапазон [1.01, 1.5].</exception>
		public Double ContourFlowMethodFactorStep
			{
			get { return _contourFlowMethodFactorStep; }

			set
				{
				// Both bounds are inclusive: 1.01 and 1.5 are valid, 1.0 throws.
				if (value < 1.01 || value > 1.5)
					{
					throw new ArgumentOutOfRangeException(nameof(value));
					}

				_contourFlowMethodFactorStep = value;
				}
			}

		/// <summary>
		/// Получает или задает значение типа расчета пожара по алгоритму воздушных сетей.
		/// </summary>
		public Boolean FireCalculationByAirflowAlgorithm { get; set; }

		/// <summary>
		/// Получает или задает значение максимального кол-ва итераций алгоритма.
		/// </summary>
		/// <value>
		/// The maximum iteration count.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">Поддерживаемый диапазон >= [0,...].</exception>
		public Int32 MaxIterationCount
			{
			get { return _maxIterationCount; }
			set
				{
				// Zero is accepted; only negative counts throw.
				if (value < 0)
					{
					throw new ArgumentOutOfRangeException(nameof(value));
					}

				_maxIterationCount = value;
				}
			}

        /// <summary>
        /// Получает или задает значение использования перемычек в проекте.
        /// </summary>
        public Boolean UseSeals { get; set; }

        /// <summary>
        /// Получает или задает значение использования вентиляционных окон в проекте.
        /// </summary>
        public Boolean UseVentWindowBulkheads { get;set; }

        /// <summary>
        /// Получает или задает значение использования калориферов в проекте.
        /// </summary>
        public Boolean UseHeaters { get; set; }

        /// <summary>
        /// Получает или задает значение признака укладки направления ветвей по полям Q.
        /// </summary>
        public Boolean SetDirectionRibsOnExpenses { get; set; }

		/// <summary>
		/// Получает или задает значение признака расчета по выделенной временной вехе
		/// </summary>
		public Boolean CalculateByMilestoneSelection { get; set; }
        
        /// <summary>
        /// Получает или задает значение признака проверки на возвратную струю при расчете вентиляционной сети
        /// </summary>
        public Boolean CheckingRecirculation { get; set; }

        /// <summary>
        /// Получает или задает значение признака расчета газовыделения.
        /// </summary>
        public Boolean CalculateGasEmission { get; set; }

        /// <summary>
        /// Получает или задает значение использования только видимых ветвей с положительным количеством воздуха.
        /// </summary>
        public Boolean UseVisibleRibsOnly { get; set; }

        /// <summary>
        /// Получает или задает значение признака расчета с учетом местных сопротивлений.
        /// </summary>
        public Boolean CalculateLocalResistances { get; set; }

        /// <summary>
        /// Получает или задает значение признака расчета c учетом веса воздуха.
        /// </summary>
        public Boolean CalculateAirWeights { get; set; }

        /// <summary>
        /// Получает или задает атмосферную температуру для устойчивости.
        /// </summary>
        public Double AtmosphereTemperature { get; set; }
        }
	}
