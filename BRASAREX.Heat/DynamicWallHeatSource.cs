/*
 * Models air heating by rock walls whose temperature changes over time. The first ModifyRibData
 * call that reaches the layers builds one RockLayerHeatCalculation per length segment, seeded from
 * the rib's saved rock temperatures or else from HeatDistribution, and later calls reuse them.
 * Each call sets the emission factor, time step and incoming air temperature on every layer and
 * advances each layer one step. The innermost radial temperature of each layer becomes the wall
 * temperature that StaticWallHeatSource uses to update the rib's air. Rock temperatures are copied
 * back into the rib after the last iteration, or after every call when WallHeatIsSaved is set.
 */
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла, основанный на нестационарном распределении температуры в породе, что моделирует изменения температуры всего воздуха в выработке.
	/// </summary>
	class DynamicWallHeatSource : IHeatSource
	{
		#region Fields

		/// <summary>
		/// One layer per length segment. It stays null until RockLayers first runs, and the same
		/// array is used by every later call.
		/// </summary>
		RockLayerHeatCalculation[] _rockLayers;

		/// <summary>
		/// Holds one wall temperature per layer, taken from radial part 0. A layer whose Run fails
		/// keeps its earlier value here, which is 0 before its first successful step.
		/// </summary>
		float[] _wallTemperature;
		public const double AirPressure = 101325.0;
		#endregion

		/// <summary>
		/// When true, SaveRockHeat runs on every call rather than only when lastIteration is set.
		/// </summary>
		bool _wallHeatIsSaved;
		public bool WallHeatIsSaved
		{
			get { return _wallHeatIsSaved; }
			set { _wallHeatIsSaved = value; }
		}

        #region Constructor
        public DynamicWallHeatSource(RockHeatModel heatModel, RockHeatDistribution heatDistribution)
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

		/// <summary>
		/// Параметры, с которыми проводятся расчеты, введенные в GUI.
		/// </summary>
		public RockHeatModel HeatModel { get; private set; }

		public bool UseForZeroQ { get { return true; } }

		public RockHeatDistribution HeatDistribution { get; private set; }
		#endregion

		#region Methods

		/// <summary>
		/// Изменяет температуру воздуха в выработке с учетом распределения температуры в породе.
		/// </summary>
		/// <param name="rib">Ребро, подлежащее изменению</param>
		/// <param name="currentTime">Текущее время(с начала запуска проветривания)</param>
		/// <param name="deltaT">Промежуток, на который происходит расчет</param>
		/// <param name="lastIteration">признак последней итерации, после которой сохраняется распределение температуры в породе</param>
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration)
		{
			// Returning early here also leaves the rock layers unbuilt.
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;

			ModifyRibAirTemperature(rib, deltaT);
			// Saving runs after the air update, so the rib receives the temperatures committed by
			// SaveNextDataAsPrevious in this step.
			if (_wallHeatIsSaved || lastIteration)
				SaveRockHeat(rib);
		}

		/// <summary>
		/// Rows of the rock grid are length segments and columns are radial parts. A grid already
		/// saved on the rib takes priority, so the rock state carries over between runs.
		/// </summary>
		RockLayerHeatCalculation[] RockLayers(HeatedRib rib)
		{
			if (_rockLayers == null)
			{
				double ribLength = HeatModel.RibLength;
				double ribRadius = HeatModel.RibRadius;
				float[,] rockT = HeatDistribution.RockTemperature;
				if (rib.RockTemperature != null)
					rockT = rib.RockTemperature;
				int ribLengthPartCount = rockT.GetLength(0);
				int ribRadiusPartCount = rockT.GetLength(1);
				double[] partRadiusDeltas = RockLayerHeatCalculation.CreatePartRadiusDeltas(ribRadiusPartCount, ribRadius, HeatModel.HeatLevelingJacketRadius);
				_rockLayers = new RockLayerHeatCalculation[ribLengthPartCount];

				for (int i = 0; i < ribLengthPartCount; i++)
				{
					var layerDistribution = new RockLayerHeatCalculation();
			   		// The undisturbed temperature is interpolated between the from-node and
			   		// to-node values by segment index.
			   		layerDistribution.UntouchedRockTemperature = RockHeatDistribution.CalculateUntouchedRockTemperature((float)HeatModel.FromNodeUntouchedRockTemperature, (float)HeatModel.ToNodeUntouchedRockTemperature, i, ribLengthPartCount);
					layerDistribution.RockDensity = HeatModel.RockDensity; // плотнось
					layerDistribution.RockHeatConductivity = HeatModel.RockHeatConductivity; // теплопроводность
					layerDistribution.RockReatCapacity = HeatModel.RockHeatCapacity; // теплолемкость
					double[] partTemperatures = new double[ribRadiusPartCount];
					for (int j = 0; j < ribRadiusPartCount; j++)
						partTemperatures[j] = rockT[i, j];
					// Each layer covers an equal share of the rib, so a 100 m rib with 10 rows
					// gives 10 m layers.
					layerDistribution.Initialize(ribLength / ribLengthPartCount, ribRadius, partRadiusDeltas, partTemperatures);

					_rockLayers[i] = layerDistribution;
				}
			}
			return _rockLayers;
		}

		/// <summary>
		/// The rib's air parts and the layers may differ in count, so the incoming air temperature
		/// for each layer is interpolated by index.
		/// </summary>
		void SetRockLayerProperties(HeatedRib rib, double timeDelta, double heatEmissionFactor)
		{
			// Начальное значение температуры воздуха исходя из начальных температур.
			float[] partAirTemperatures = rib.AirTemperatures;

			double crossArea = rib.CrossArea;
			// With a near-zero cross area the layers keep the factor and time step from the
			// previous call.
			if(crossArea < double.Epsilon)
				return;
			double resultHeatEmissionFactor = heatEmissionFactor;

			// Эти настройки одинаковы для всех слоев.
			for (int i = 0; i < _rockLayers.Length; i++)
			{
				RockLayerHeatCalculation layerDistribution = _rockLayers[i];
				layerDistribution.HeatEmissionFactor = resultHeatEmissionFactor;
				layerDistribution.TimeDelta = timeDelta;
				layerDistribution.PreviousAirTemperature = HeatCalculationMethod.InterpolateValue(partAirTemperatures, i, _rockLayers.Length, false);
			}
		}

		void ModifyRibAirTemperature(HeatedRib rib, double timeDelta)
		{
			// Коэффициент теплоотдачи вычисляется напрямую по параметрам ребра.
			double heatEmissionFactor = WallHeatSource.CalculateHeatEmissionFactor(rib);

			// Called only to make sure _rockLayers is populated.
			RockLayers(rib);

			if (_wallTemperature == null)
				_wallTemperature = new float[_rockLayers.Length];

			SetRockLayerProperties(rib, timeDelta, heatEmissionFactor);

			for (int i = 0; i < _rockLayers.Length; i++)
			{
				RockLayerHeatCalculation layer = _rockLayers[i];
				// Run reports success. Only then is the wall temperature updated and the step
				// committed.
				if (layer.Run())
				{
					_wallTemperature[i] = (float)(layer.NextPartTemperatures[0]);
					layer.SaveNextDataAsPrevious();
				}
			}

			// The air update uses this call's wall temperatures and the same heat emission factor.
			StaticWallHeatSource.ModifyRibAirTemperature(rib, _wallTemperature, timeDelta, heatEmissionFactor);

		}

		void SaveRockHeat(HeatedRib rib)
		{
			int layerCount = _rockLayers.Length;
			if (layerCount <= 0)
				return;
			// The radial part count of layer 0 is used for every layer.
			int partCount = _rockLayers[0].PreviousPartTemperatures.Length;
			// The rib's grid is reallocated only when its shape differs from layers × parts.
			if (rib.RockTemperature == null || rib.RockTemperature.GetLength(0) != layerCount || rib.RockTemperature.GetLength(1) != partCount)
				rib.RockTemperature = new float[layerCount, partCount];

			float[,] rockTemperature = rib.RockTemperature;
			for (int i = 0; i < layerCount; i++)
			{
				var layer = _rockLayers[i];
				double[] partTemperatures = layer.PreviousPartTemperatures;
				for (int j = 0; j < partCount; j++)
					rockTemperature[i, j] = (float)(partTemperatures[j]);
			}
		}
		#endregion
	}
}
