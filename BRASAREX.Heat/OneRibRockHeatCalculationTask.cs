/*
 * Runs a standalone time-stepped simulation of heat exchange between the rock and the airflow in
 * one rib. Run resets the rock layers to the undisturbed distribution. It then loops on a
 * calculation thread until the configured duration has passed. On each step it selects the active
 * ventilation scheme and recomputes the time step and emission factor when that scheme changes. It
 * then advances every layer and shifts the air temperatures one segment downstream, with optional
 * auto-compression. After the loop, on the UI thread, it can write the results into
 * HeatDistribution and always reports success or failure through afterAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Задача распределения тепла в одном выработке.
	/// </summary>
	class OneRibRockHeatCalculationTask : TaskBase
	{
		#region Fields

		/// <summary>
		/// One layer per length segment. This is null until Run calls
		/// PopulateLayerRockHeatDistributions.
		/// </summary>
		RockLayerHeatCalculation[] _layerRockHeatDistributions;

		/// <summary>
		/// The time step defaults to 1 s and is replaced by FindTimeDelta whenever the scheme
		/// changes.
		/// </summary>
		double _currentTime, _timeDelta = 1, _endTime;

		// Следующие поля задают входные параметры выработки, по аналогии со свойствами RockHeatModel.
		// Только они не задаются явно, а переопределяются по текущим параметрам в схемах проветривания.
		bool _hasAutoCompression;
		/// <summary>
		/// These values are copied from HeatModel at the start of Run and used by PushDataInRib.
		/// </summary>
		double _fromNodeElevation, _toNodeElevation;
		double _ribLength;
		int _ribLengthPartCount;
		double _ribCrossArea;
		#endregion

		#region Constructor
		public OneRibRockHeatCalculationTask(RockHeatModel heatModel, RockHeatDistribution heatDistribution)
		{
			if (heatModel == null)
				throw new ArgumentNullException("heatModel");

			if (heatDistribution == null)
				throw new ArgumentNullException("heatDistribution");

			HeatModel = heatModel;
			HeatDistribution = heatDistribution;
		}
		#endregion

		#region Properties

		public double CurrentTime { get { return _currentTime; } }

		public double TimeDelta { get { return _timeDelta; } }

		public double EndTime { get { return _endTime; } }

		public RockHeatModel HeatModel { get; private set; }

		public RockHeatDistribution HeatDistribution { get; private set; }

		/// <summary>
		/// This returns the live array, not a copy, and is null before the first Run.
		/// </summary>
		public IList<RockLayerHeatCalculation> LayerRockHeatDistribution { get { return _layerRockHeatDistributions; } }

		#endregion

		#region Methods

		void PopulateLayerRockHeatDistributions()
		{
			double ribRadius = HeatModel.RibRadius;
			double ribLength = HeatModel.RibLength;
			int ribLengthPartCount = HeatModel.RibLengthPartCount;
			int ribRadiusPartCount = HeatModel.RibRadiusPartCount;

			_layerRockHeatDistributions = new RockLayerHeatCalculation[ribLengthPartCount];

			// The distribution is resized first so the rockT indexing below matches the segment
			// and radial part counts.
			HeatDistribution.ChangePartCount(ribLengthPartCount, ribRadiusPartCount);
			// Перед началом расчета всегда возвращаемся к заданному в GUI начальному(т.е. нетронутому) распределению температур,
			// так как при предыдущем запуске распределение температуры в выработке изменилось.
			HeatDistribution.InitializeRockTemperature((float)HeatModel.FromNodeUntouchedRockTemperature, (float)HeatModel.ToNodeUntouchedRockTemperature);

			float[,] rockT = HeatDistribution.RockTemperature;
			double[] partRadiusDeltas = RockLayerHeatCalculation.CreatePartRadiusDeltas(ribRadiusPartCount, ribRadius, HeatModel.HeatLevelingJacketRadius);
			for (int i = 0; i < ribLengthPartCount; i++)
			{
				var layerDistribution = new RockLayerHeatCalculation();
				double[] partTemperatures = new double[ribRadiusPartCount];
				for (int j = 0; j < ribRadiusPartCount; j++)
					partTemperatures[j] = rockT[i, j];
				layerDistribution.Initialize(ribLength / ribLengthPartCount, ribRadius, partRadiusDeltas, partTemperatures);
				layerDistribution.RockDensity = HeatModel.RockDensity; // плотнось
				layerDistribution.RockHeatConductivity = HeatModel.RockHeatConductivity; // теплопроводность
				layerDistribution.RockReatCapacity = HeatModel.RockHeatCapacity; // теплолемкость
				// This starting air value is replaced by PushDataInRib after the first step.
				layerDistribution.PreviousAirTemperature = partTemperatures[0]; // начальная температура воздуха равна температуре на стенке (заменим потом)
				layerDistribution.UntouchedRockTemperature = RockHeatDistribution.CalculateUntouchedRockTemperature((float)HeatModel.FromNodeUntouchedRockTemperature, (float)HeatModel.ToNodeUntouchedRockTemperature, i, ribLengthPartCount);
				_layerRockHeatDistributions[i] = layerDistribution;
			}
		}

		/// <summary>
		/// The standard velocity is set to the actual velocity. Inside the 0.05–15 m/s clamp the
		/// velocity ratio is therefore 1, and the factor equals the user-defined one. Outside that
		/// range the clamped velocity changes the ratio.
		/// </summary>
		void SetLayerRockHeatDistributionProperties(RockVentilationScheme ventScheme)
		{
			double heatEmissionFactor;
			double ventVelocity = Math.Abs(ventScheme.AirQ / _ribCrossArea);
			heatEmissionFactor = WallHeatSource.CalculateHeatEmissionFactor(
					ventVelocity,
					crossArea: null, 
					perimeter: null,
					standardHeatFactor: ventScheme.UserDefinedHeatEmissionFactor,
					standardAirVelocity: ventVelocity);

			// Эти настройки одинаковы для всех слоев.
			for (int i = 0; i < _layerRockHeatDistributions.Length; i++)
			{
				RockLayerHeatCalculation layerDistribution = _layerRockHeatDistributions[i];
				layerDistribution.HeatEmissionFactor = heatEmissionFactor;
				layerDistribution.TimeDelta = _timeDelta;
			}
		}

		/// <summary>
		/// The scheme can move forward by at most one per call. Example: durations of 1 and 2 days
		/// with lastScheme at index 0 give a boundary at 86400 s. At 86400 s the first scheme is
		/// kept, and after that the second is returned. The method returns null for an empty list
		/// or when lastScheme is not in the list.
		/// </summary>
		internal static RockVentilationScheme VentScheme(RockVentilationScheme lastScheme, IList<RockVentilationScheme> schemes, double currentTime)
		{
			if (schemes.Count == 0)
				return null;

			if (schemes.Count == 1)
				return schemes[0];

			if (lastScheme == null)
				return schemes[0];

			int index = schemes.IndexOf(lastScheme);
			if (index < 0)
				return null;

			if (index == schemes.Count - 1)
				return lastScheme; // Других вариантов, кроме последнего, не будет.

			double seconds = 0.0;
			for (int i = 0; i <= index; i++)
				seconds += Conversions.FromDaysToSeconds(schemes[i].DurationInDays);
			if (seconds >= currentTime)
				return lastScheme;

			return schemes[index + 1];
		}

		/// <summary>
		/// This is the time for air to cross one segment. Example: 100 m × 10 m² / (20 m³/s × 10
		/// parts) = 5 s. Non-positive inputs and zero flow fall back to 1 s.
		/// </summary>
		internal static double FindTimeDelta(double q, double ribLength, double ribCrossSectionArea, int partCount)
		{
			if (partCount <= 0)
				return 1.0;

			if (ribCrossSectionArea <= 0)
				return 1.0;

			if (ribLength <= 0)
				return 1.0;

			if (q == 0)
				return 1.0;

			// Flow is non-zero here, so the step is finite.
			return ribLength * ribCrossSectionArea / (Math.Abs(q) * partCount);
		}

		/// <summary>
		/// The total elevation drop is split evenly across segments. Its sign flips when airQ is
		/// negative, so the change always follows the flow.
		/// </summary>
		internal static double ModifyAirTemperature(double partAirTemperature, double fromNodeElevation, double toNodeElevation, int partCount, bool hasAutoCompression, double airQ)
		{
			if (partCount <= 0)
				return partAirTemperature;

			if (hasAutoCompression)
			{
				// Логика точно такая, как в AutoCompressionHeatSource.
				// Если направление воздухотока было изменено, то меняем направление и на обратное.
				double totalDeltaZ = ((airQ >= 0.0) ? 1 : -1) * (fromNodeElevation - toNodeElevation);
				if (Math.Abs(totalDeltaZ) < double.Epsilon)
					return partAirTemperature;
				double deltaZ = totalDeltaZ / partCount;
				return partAirTemperature + HeatPhysicsHelper.AirTDeltaFromAutoCompression(deltaZ);
			}
			return partAirTemperature;
		}

		/// <summary>
		/// Uses the ideal gas law with R = 287. Pressure is linearly interpolated from the
		/// from-node at index 0 to the to-node at the last index, and a single part uses the mean
		/// of the two. Example: 20 °C at 101325 Pa gives about 1.204 kg/m³.
		/// </summary>
		internal static double CalculateAirDensity(double partAirTemperature, double fromNodeAirPressure, double toNodeAirPressure, int partIndex, int partCount)
		{
			const double R = 287.0;
			double T = partAirTemperature + 273.15;
			double P = 1.0;
			if (partCount == 1)
				P = (fromNodeAirPressure + toNodeAirPressure)/2;
			else
				P = (fromNodeAirPressure*(partCount - partIndex - 1) + toNodeAirPressure*partIndex) /(partCount - 1);

			return P /(R * T);
		}

		/// <summary>
		/// Density is first updated from each layer's new air temperature and the step is
		/// committed. Air then moves one segment in the flow direction, and the inlet segment
		/// receives the scheme's air temperature.
		/// </summary>
		void PushDataInRib(RockVentilationScheme ventScheme)
		{
			double fromAirT = ventScheme.AirTemperature;
			double fromNodeAirPressure = ventScheme.FromNodeAirPressure;
			double toNodeAirPressure = ventScheme.ToNodeAirPressure;

			for (int i = 0; i < _ribLengthPartCount; i++)
			{
				var layerDistribution = _layerRockHeatDistributions[i];
				layerDistribution.AirDensity = CalculateAirDensity(layerDistribution.NextAirTemperature, fromNodeAirPressure, toNodeAirPressure, i, _ribLengthPartCount);
				layerDistribution.SaveNextDataAsPrevious();
			}

			if (ventScheme.AirQ > 0)
			{
				// На входе воздухоток температурой ventScheme.AirTemperature
				for (int i = _ribLengthPartCount - 1; i > 0; i--)
					_layerRockHeatDistributions[i].PreviousAirTemperature = ModifyAirTemperature(_layerRockHeatDistributions[i - 1].NextAirTemperature, _fromNodeElevation, _toNodeElevation, _ribLengthPartCount, _hasAutoCompression, ventScheme.AirQ);

				_layerRockHeatDistributions[0].PreviousAirTemperature = fromAirT;
			}
			else
			{
				// На входе температура с той стороны, куда течет воздух, равна ventScheme.AirTemperature
				for (int i = 0; i < _ribLengthPartCount - 1; i++)
					_layerRockHeatDistributions[i].PreviousAirTemperature = ModifyAirTemperature(_layerRockHeatDistributions[i + 1].NextAirTemperature, _fromNodeElevation, _toNodeElevation, _ribLengthPartCount, _hasAutoCompression, ventScheme.AirQ);

				_layerRockHeatDistributions[_ribLengthPartCount - 1].PreviousAirTemperature = fromAirT;
			}
		}

		/// <summary>
		/// Stops at the first layer that fails and copies that layer's error message.
		/// </summary>
		bool RecalculateHeatDistribution()
		{
			for (int i = 0; i < _ribLengthPartCount; i++)
			{
				var layerDistribution = _layerRockHeatDistributions[i];
				if (!layerDistribution.Run())
				{
					ErrorMessage = layerDistribution.ErrorMessage;
					return false;
				}
			}

			return true;
		}

		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Every call rebuilds the layers and resets time, so each run starts from the undisturbed
		/// temperatures.
		/// </summary>
		public void Run(Action<bool> afterAction = null)
		{
			PopulateLayerRockHeatDistributions();

			RockVentilationScheme[] schemes = HeatModel.VentSchemes.ToArray();

			_hasAutoCompression = HeatModel.HasAirAutoCompression;
			_fromNodeElevation = HeatModel.FromNodeElevation;
			_toNodeElevation = HeatModel.ToNodeElevation;
			_ribLength = HeatModel.RibLength;
			_ribLengthPartCount = HeatModel.RibLengthPartCount;
			_ribCrossArea = HeatModel.RibCrossSectionArea;

			_currentTime = 0.0;
			_endTime = Conversions.FromDaysToSeconds(HeatDistribution.DurationInDays);
			RockVentilationScheme lastVentScheme = null;
			_timeDelta = 1.0;

			DoActionOnCalculationThread(() =>
				{
					bool calculationResult = true;
					// About endTime / timeDelta steps are taken. A smaller flow gives fewer,
					// longer steps.
					while (_currentTime < _endTime)
					{
						RockVentilationScheme ventScheme = VentScheme(lastVentScheme, schemes, _currentTime);
						if (ventScheme == null)
						{
							ErrorMessage = "Нет ни одной схемы проветривания";
							calculationResult = false;
							break;
						}
						// Schemes are compared by reference. The step and factor are recomputed
						// only on the first iteration and when the scheme switches.
						if (ventScheme != lastVentScheme)
						{
							_timeDelta = FindTimeDelta(ventScheme.AirQ, _ribLength, _ribCrossArea, _ribLengthPartCount);
							SetLayerRockHeatDistributionProperties(ventScheme);
						}
						if (!RecalculateHeatDistribution())
						{
							calculationResult = false;
							break;
						}
						PushDataInRib(ventScheme);
						// Time advances only after the step is committed and air has been pushed.
						_currentTime = _currentTime + _timeDelta;
						lastVentScheme = ventScheme;
					}
					// This also runs after a failed loop. In that case the partially advanced
					// state is saved if SaveResultsAfterCalculation is set.
					DoActionOnUiThread(() => 
						{
							if (SaveResultsAfterCalculation)
							{
								SaveCurrentHeatDistribution();
							}
							if (afterAction != null)
							{
								afterAction(calculationResult);
							}
						});
				});
		}

		/// <summary>
		/// Uses the next radial temperatures when they exist and falls back to the previous ones
		/// when they are null. HeatDistribution's arrays are expected to have the sizes set by
		/// ChangePartCount.
		/// </summary>
		void SaveCurrentHeatDistribution()
		{
			float[,] rockT = HeatDistribution.RockTemperature;
			float[] airTemperatures = HeatDistribution.AirTemperature;

			int layerCount = _layerRockHeatDistributions.Length;
			int ribRadiusPartCount = HeatDistribution.RibRadiusPartCount;
			for (int i = 0; i < layerCount; i++)
			{
				var layer = _layerRockHeatDistributions[i];
				double[] partTemperatures = layer.NextPartTemperatures;
				if (partTemperatures == null)
					partTemperatures = layer.PreviousPartTemperatures;
				for (int j = 0; j < ribRadiusPartCount; j++)
					rockT[i, j] = (float) partTemperatures[j];

				airTemperatures[i] = (float)layer.NextAirTemperature;
			}
		}

		#endregion
	}
}
