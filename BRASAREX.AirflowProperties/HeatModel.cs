using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Задание процесса расчета шахтного теплового режима.
	/// </summary>
	public class HeatModel : IXmlSerializable
	{
		/// <summary>
		/// Конечное время расчета в минутах.
		/// </summary>
		public const Double DefaultEndTime = 3 * 60 * 60;

		/// <summary>
		/// Временной шаг измерения процессов в минутах.
		/// </summary>
		public const Double DefaultTimeDelta = 60; // 1 час

		/// <summary>
		/// Интервал промежуточного сохранения результатов в минутах.
		/// </summary>
		public const Double DefaultSaveTimeDelta = 60; // 1 час

		#region Входные параметры климата и атмосферы
		/// <summary>
		/// Входная температура воздуха, по Цельсию.
		/// </summary>
		public const Double DefaultInputAirTemperature = 20;

		/// <summary>
		/// Входная влажность воздуха.
		/// </summary>
		public const Double DefaultInputAirHumidity = 75;

		#endregion

		#region Параметры атмосферы
		/// <summary>
		/// Максимальное значение температуры воздуха, при котором климатические условия считаются допустимыми
		/// </summary>
		public const Double DefaultMaxTolerableAirTemperature = 26;
		/// <summary>
		/// Минимальное значение температуры воздуха, при которой климатические условия считаются допустимыми
		/// </summary>
		public const Double DefaultMinTolerableAirTemperature = 2;
		/// <summary>
		/// Максимальное значение влажности воздуха, при которой климатические условия считаются допустимыми, процентов
		/// </summary>
		public const Double DefaultMaxTolerableHumidity = 80;
		/// <summary>
		/// Минимальное значение влажности воздуха, при которой климатические условия считаются допустимыми, процентов
		/// </summary>
		public const Double DefaultMinTolerableHumidity = 30;
		/// <summary>
		/// Максимальное значение количества метана в воздухе, при которой шахтная атмосфера считается допустимой
		/// </summary>
		public const Double DefaultMaxTolerableGasConcentration = 5;
		/// <summary>
		/// Минимальное значение количества метана в воздухе, при которой система считается допустимой
		/// </summary>
		public const Double DefaultMinTolerableGasConcentration = 0;
		/// <summary>
		/// Максимальное значение количества воздуха, при котором вентиляция горных выработок считается допустимой
		/// </summary>
		public const Double DefaultMaxTolerableAirQ = 20;
		/// <summary>
		/// Минимальное значение количества воздуха, при котором вентиляция горных выработок считается допустимой
		/// </summary>
		public const Double DefaultMinTolerableAirQ = -20;
		#endregion

		/// <summary>
		/// Количество сохраняемых частей расчета по умолчанию.
		/// </summary>
		public const Int32 DefaultMaxSavedPartCount = 100;

		private bool _hasHeatSources;

		/// <summary>
		/// Хмл тэг узла модели.
		/// </summary>
		public const string XmlTag = "heatModel";

		/// <summary>
		/// Тэг узла данных расчета модели.
		/// </summary>
		public const string HeatModelDataTag = "heatModelData";

		/// <summary>
		/// Атрибут "Идентификатор".
		/// </summary>
		public const string IdAttribute = "id";

		/// <summary>
		/// Атрибут "Посвоенное имя".
		/// </summary>
		public const string DisplayNameAttribute = "displayName";

		/// <summary>
		/// Атрибут "Конечное время расчета".
		/// </summary>
		public const string EndTimeAttribute = "endTime";

		/// <summary>
		/// Атрибут "Временной шаг в измерениях процесса".
		/// </summary>
		public const string MaxModelTimeIncrementAttribute = "timeDelta";

		/// <summary>
		/// Атрибут Автоматической проверки достаточности шага измерения
		/// </summary>
		public const string CheckModelTimeIncrementAttribute = "checkTimeDelta";

		/// <summary>
		/// Атрибут Интервал времени автоматического сохранения результата в моменте расчета
		/// </summary>
		public const string DefaultSaveTimeDeltaAttribute = "saveTimeDelta";

		/// <summary>
		/// Атрибут Входная температура воздуха
		/// </summary>
		public const string InputAirTemperatureAttribute = "inputAirTemperature";

		/// <summary>
		/// Атрибут Входная влажность воздуха
		/// </summary>
		public const string InputAirHumidityAttribute = "inputAirHumidity";

		/// <summary>
		/// Атрибут входная концентрация метана в воздухе
		/// </summary>
		public const string InputGasConncentrationAttribute = "inputGasConcentration";

		/// <summary>
		/// Атрибут "Включать ли в расчет теплоту стен".
		/// </summary>
		public const string HasWallHeatAttribute = "includeWallHeat";

		/// <summary>
		/// Атрибут "Включать ли в расчет теплоту источников".
		/// </summary>
		public const string HasHeatSourcesAttribute = "includeHeatSources";

		/// <summary>
		/// Атрибут "Включать ли в расчет автосжатие воздуха".
		/// </summary>
		public const string HasAirAutoCompressionAttribute = "includeAirCompression";

		/// <summary>
		/// Атрибут "Производить ли перерасчет расходов воздуха в сопротивлениях выработок в результате повышения
		/// температуры".
		/// </summary>
		public const string AirDishargeRecalculationAttribute = "includeAirDishargeRecalculation";

		/// <summary>
		/// Атрибут "Включать ли в расчет выделение метана в выработках".
		/// </summary>
		public const string HasGasAttribute = "includeGasConcentration";
		/// <summary>
		/// Атрибут "Включать ли расчет тепломассообмена по влажности вохдуха"
		/// </summary>
		public const string HasHumidityAttribute = "includeHumidity";
		/// <summary>
		/// Атрибут "Включать ли в расчет выделение влаги в выработках"
		/// </summary>
		public const string HasHumiditySourcesAttribute = "includeHumiditySources";
		/// <summary>
		/// Атрибут "Включать ли расчет тепломассообмена по температуре"
		/// </summary>
		public const string HasAirTemperatureAttribute = "includeAirTemperature";

		/// <summary>
		/// Атрибут "Включать ли в расчет выделение теплоты в горном массиве".
		/// </summary>
		public const string HasAirPersistenceAttribute = "includeAirPersistence";

		/// <summary>
		/// Атрибут "Включать ли в расчет вентиляцию".
		/// </summary>
		public const string HasNaturalVentilationAttribute = "includeAirWeights";

		/// <summary>
		/// Атрибут Использовать расходы воздуха, определенные в результате служебной депрессионной съемки.
		/// </summary>
		public const string UseVentSurveyQsAttribute = "useDepressionSurveyDischarges";

		/// <summary>
		/// Атрибут Допустимое значение температуры воздуха
		/// </summary>
		public const string MaxTolerableAirAttribute = "maxTolerableAirTemperature";

		/// <summary>
		/// Атрибут Допустимое значение температуры воздуха
		/// </summary>
		public const string MinTolerableAirTAttribute = "minTolerableAirTemperature";

		/// <summary>
		/// Атрибут Цветовая схема температурного режима
		/// </summary>
		public const string AirTColorSchemaAttribute = "airTemperatureColor";

		/// <summary>
		/// Атрибут Допустимое значение влажности воздуха
		/// </summary>
		public const string MaxTolerableHumidityAttribute = "maxTolerableHumidity";

		/// <summary>
		/// Атрибут Допустимое значение влажности воздуха
		/// </summary>
		public const string MinTolerableHumidityAttribute = "minTolerableHumidity";

		/// <summary>
		/// Атрибут Цветовая схема влажности воздуха
		/// </summary>
		public const string HumidityColorSchemaAttribute = "humidityColor";

		/// <summary>
		/// Атрибут Допустимое значение концентрации метана
		/// </summary>
		public const string MaxTolerableGasConcentrationAttribute = "maxTolerableGasConcentration";

		/// <summary>
		/// Атрибут Допустимое значение концентрации метана
		/// </summary>
		public const string MinTolerableGasConcentrationAttribute = "minTolerableGasConcentration";

		/// <summary>
		/// Атрибут Цветовая схема концентрации метана
		/// </summary>
		public const string GasConcentrationColorSchemaAttribute = "gasConcentrationColor";

		/// <summary>
		/// Атрибут Допустимое значение количества воздуха
		/// </summary>
		public const string MaxTolerableAirQAttribute = "maxTolerableAirQ";

		/// <summary>
		/// Атрибут Допустимое значение количества воздуха
		/// </summary>
		public const string MinTolerableAirQAttribute = "minTolerableAirQ";

		/// <summary>
		/// Атрибут Цветовая схема расхода воздуха
		/// </summary>
		public const string AirQColorSchemaAttribute = "airQColor";
		/// <summary>
		/// Идентификатор предыдуще модели
		/// </summary>
		public const string PreviousModelIdAttribute = "previousModelId";

		/// <summary>
		/// Атрибут опции "Не сохранять результаты расчета"
		/// </summary>
		public const String DoNotSaveModelDataAttribute = "doNotSaveModelData";

		/// <summary>
		/// Идентификатор режима отображения, связанного со временем
		/// </summary>
		public static readonly Guid DisplayHeatAndGasReleaseModeId = new Guid("94fc460a-9def-4cea-ab24-416cd27598d9");

		/// <summary>
		/// Атрибут Временной интервал между сохранениями результатов расчета
		/// </summary>
		public const string SaveTimeIntervalAttribute = "saveTimeInterval";

		/// <summary>
		/// Атрибут опции Использовать интерполяцию для данных, если расчет выполнен не для моментов, кратных интервалу
		/// сохранения результатов
		/// </summary>
		public const String UsePreviousStepDataInterpolationAttribute = "usePreviousStepDataInterpolation";

		/// <summary>
		/// Атрибут Имя файла, где хранятся все результаты расчета
		/// </summary>
		public const String DataFileNameAttribute = "dataFile";

		/// <summary>
		/// Тег списка графиков работы источников тепловыделения
		/// </summary>
		public const String HeatSourceSchedulesTag = "schedules";

		/// <summary>
		/// Тег списка графиков работы вентиляторов
		/// </summary>
		public const String FanSchedulesTag = "ventSchedules";

		/// <summary>
		/// Точное значение расхода воздуха, меньше которого поток считается застойным, м3/с
		/// </summary>
		public const Double DefaultMinQ = 0.1;

		/// <summary>
		/// Атрибут флага, говорящего о том, что для расчета теплы, воздуха и газа надо использовать
		/// только видимые горные выработки
		/// </summary>
		public const String UseVisibleRibsOnlyAttribute = "visibleRibsOnly";

		/// <summary>
		/// Атрибут значения расхода воздуха, при котором он считается застойным.
		/// </summary>
		public const String MinQAttribute = "minQ";

		/// <summary>
		/// Атрибут значения количества сохраняемых частей расчета.
		/// </summary>
		public const String MaxSavedPartCountAttribute = "maxSavedParts";

		/// <summary>
		/// Атрибут значения признака ограничения количества сохраняемых частей расчета.
		/// </summary>
		public const String LimitSavedPartCountAttribute = "limitSavedParts";

		/// <summary>
		/// Инициализирует новый экземпляр класса "Модель расчета параметров воздуха".
		/// </summary>
		public HeatModel()
		{
			// The constructor sets every value the defaults rely on; the tolerance getters compare
			// pairs, so both ends of each pair are assigned.
			Id = Guid.NewGuid();
			DisplayName = HeatModelService.Default.GetModelName(HeatModelTypes.Default);
			InputAirT = DefaultInputAirTemperature;
			InputAirHumidity = DefaultInputAirHumidity;
			InputGasConcentration = 0;
			AtmosphereVariation = new AtmosphereVariation() {VariationType = VariationTypes.NoVariation};
			MaxTolerableAirT = DefaultMaxTolerableAirTemperature;
			MinTolerableAirT = DefaultMinTolerableAirTemperature;
			MaxTolerableHumidity = DefaultMaxTolerableHumidity;
			MinTolerableHumidity = DefaultMinTolerableHumidity;
			MaxTolerableGasConcentration = DefaultMaxTolerableGasConcentration;
			MinTolerableGasConcentration = DefaultMinTolerableGasConcentration;
			MaxTolerableAirQ = DefaultMaxTolerableAirQ;
			MinTolerableAirQ = DefaultMinTolerableAirQ;
			EndTime = DefaultEndTime;
			MaxTimeIncrement = DefaultTimeDelta;
			SavePeriod = DefaultSaveTimeDelta;
			RecalculateAir = true;
			HasGasSources = true;
			HasAutoCompression = true;
			HasWallHeat = true;
			HasHumidity = true;
			HasAirTemperature = true;
			HasHumiditySources = true;
			HasAirPersistence = true;
			HasNaturalVentilation = true;
			_hasHeatSources = true;
			DoNotSaveModelData = false;
			UsePreviousStepDataInterpolation = true;
			CheckModelTimeIncrement = false;
			// A random name keeps the results of each new model apart in the document store.
			GenerateNewDataFileName();
		}

		/// <summary>
		/// Генерирует имя файла для сохранения результатов расчета
		/// </summary>
		public void GenerateNewDataFileName()
		{
			// For example, a name such as "abcd1234.xyz.heat_data".
			DataFileName = Path.GetRandomFileName() + ".heat_data";
		}

		/// <summary>
		/// Идентификатор модели.
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// Название модели.
		/// </summary>
		public String DisplayName
		{
			get { return _name == null ? String.Empty : _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Точное значение расхода воздуха, меньше которого поток считается застойным, м3/с.
		/// </summary>
		public Double MinQ
		{
			get { return _minQ; }
			set
			{
				// Values below 0.001 are silently ignored and the previous threshold is kept.
				// Since the field starts at DefaultMinQ, MinQ is always at least 0.001.
				if (value < 0.001) // МАГИЧЕСКОЕ ЧИСЛО
				{
					return;
				}
				_minQ = value;
			}
		}

		/// <summary>
		/// Флаг, говорящий о том, что результаты должны сохраняться не для всех моментов времени,
		/// в которых выполняется расчет, а только для ограниченного количества моментов.
		/// </summary>
		public Boolean LimitSavedPartCount { get; set; }

		/// <summary>
		/// Максимальное количество моментов расчета, в которых будут сохранены его результаты.
		/// </summary>
		public Int32 MaxSavedPartCount
		{
			get { return _maxSavedPartCount; }
			set
			{
				// Counts below 1 are ignored, so at least one part is always kept.
				if (value < 1)
				{
					return;
				}
				_maxSavedPartCount = value;
			}
		}

		/// <summary>
		/// Входная температура воздуха, по Цельсию.
		/// </summary>
		public Double InputAirT { get; set; }

		/// <summary>
		/// Входная влажность воздуха.
		/// </summary>
		public Double InputAirHumidity { get; set; }

		/// <summary>
		/// Входная концентрация метана в воздухе, %.
		/// </summary>
		public Double InputGasConcentration { get; set; }

		/// <summary>
		/// Параметры атмосферы, используемые при расчетах
		/// </summary>
		public AtmosphereVariation AtmosphereVariation { get; private set; }
		/// <summary>
		/// Допустимое значение температуры воздуха в выработках, по Цельсию.
		/// </summary>
		public Double MaxTolerableAirT
		{
			get
			{
				// The getter swaps the pair when the minimum exceeds the maximum. For example, max
				// 10 and min 15 read as max 15 and min 10.
				if (_maxTolerableAirT >= _minTolerableAirT)
				{
					return _maxTolerableAirT;
				}
				return _minTolerableAirT;
			}
			set { _maxTolerableAirT = value; }
		}


		/// <summary>
		/// Минимально допустимое значение температуры воздуха в выработках, по Цельсию.
		/// </summary>
		public Double MinTolerableAirT
		{
			get
			{
				if (_minTolerableAirT <= _maxTolerableAirT)
				{
					return _minTolerableAirT;
				}
				return _maxTolerableAirT;
			}
			set { _minTolerableAirT = value; }
		}

		/// <summary>
		/// Цветовая схема, используемая при отображении допустимых значений температуры воздуха в выработках.
		/// </summary>
		public Int32 AirTColorSchema { get; set; }

		/// <summary>
		/// Допустимое значение влажности воздуха в выработках, %.
		/// </summary>
		public Double MaxTolerableHumidity
		{
			get
			{
				// Readings are ordered the same way as for temperature. The setter drops values
				// outside 0 to 100 without signalling an error.
				if (_maxTolerableHumidity > _minTolerableHumidity)
				{
					return _maxTolerableHumidity;
				}
				return _minTolerableHumidity;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				if (value > 100)
				{
					return;
				}
				_maxTolerableHumidity = value;
			}
		}


		/// <summary>
		/// Минимально допустимое значение влажности воздуха в выработках, %.
		/// </summary>
		public Double MinTolerableHumidity
		{
			get
			{
				if (_minTolerableHumidity < _maxTolerableHumidity)
				{
					return _minTolerableHumidity;
				}
				return _maxTolerableHumidity;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				if (value > 100)
				{
					return;
				}
				_minTolerableHumidity = value;
			}
		}

		/// <summary>
		/// Цветовая схема, используемая при отображении допустимых значений влажности воздуха в выработках.
		/// </summary>
		public Int32 HumidityColorSchema { get; set; }

		/// <summary>
		/// Допустимое значение концентрации метана в воздухе выработки, %.
		/// </summary>
		public Double MaxTolerableGasConcentration
		{
			get
			{
				if (_maxTolerableGasConcentration > _minTolerableGasConcentration)
				{
					return _maxTolerableGasConcentration;
				}
				return _minTolerableGasConcentration;
			}
			set
			{
				// Negative concentrations are ignored; there is no upper bound.
				if (value < 0)
				{
					return;
				}
				_maxTolerableGasConcentration = value;
			}
		}


		/// <summary>
		/// Минимально допустимое
		/// значение концентрации метана в воздухе выработки, %.
		/// </summary>
		public Double MinTolerableGasConcentration
		{
			get
			{
				if (_minTolerableGasConcentration < _maxTolerableGasConcentration)
				{
					return _minTolerableGasConcentration;
				}
				return _maxTolerableGasConcentration;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_minTolerableGasConcentration = value;
			}
		}

		/// <summary>
		/// Цветовая схема, используемая при отображении допустимых значений концентрации метана в выработках.
		/// </summary>
		public Int32 GasConcentrarionColorSchema { get; set; }

		/// <summary>
		/// Допустимое значение расхода воздуха, м3/с.
		/// </summary>
		public Double MaxTolerableAirQ
		{
			get
			{
				// Air flow limits are not clamped, because a negative flow stands for reverse
				// direction.
				if (_maxTolerableAirQ > _minTolerableAirQ)
				{
					return _maxTolerableAirQ;
				}
				return _minTolerableAirQ;
			}
			set { _maxTolerableAirQ = value; }
		}


		/// <summary>
		/// Минимально допустимое значение расхода воздуха, м3/с. МОЖЕТ БЫТЬ ОТРИЦАТЕЛЬНЫМ.
		/// </summary>
		public Double MinTolerableAirQ
		{
			get
			{
				if (_minTolerableAirQ < _maxTolerableAirQ)
				{
					return _minTolerableAirQ;
				}
				return _maxTolerableAirQ;
			}
			set { _minTolerableAirQ = value; }
		}

		/// <summary>
		/// Цветовая схема, используемая при отображении допустимых значений расхода воздуха в выработках.
		/// </summary>
		public Int32 AirQColorSchema { get; set; }

		/// <summary>
		/// Конечное время расчета в минутах.
		/// </summary>
		public Double EndTime { get; set; }

		/// <summary>
		/// Определяет конечное время присутствия расчета, или 0, если данных в модели нет.
		/// </summary>
		/// <returns>Конечное время расчета.</returns>
		public double ModelDataEndTime()
		{
			// This takes the time of the last step of the first airway only, on the assumption
			// that every airway shares the same time steps. An airway with no steps throws,
			// because Last requires at least one element.
			return Data.Count <= 0 ? 0 : Data.First().Value.RibData.Last().Time;
		}

		/// <summary>
		/// Определяет начальное время присутствия расчета, или 0, если данных в модели нет.
		/// </summary>
		/// <returns>Начальное время расчета.</returns>
		public double ModelDataStartTime()
		{
			// As above, but with the first step of the first airway; it likewise throws if that
			// airway has no steps.
			return Data.Count <= 0 ? 0 : Data.First().Value.RibData.First().Time;
		}

		/// <summary>
		/// Временной шаг измерения процессов в минутах.
		/// </summary>
		public Double MaxTimeIncrement { get; set; }

		/// <summary>
		/// Флаг, определяющий необходимость автоматической проверки временного шага расчета
		/// </summary>
		public Boolean CheckModelTimeIncrement { get; set; }

		/// <summary>
		/// Временной интервал, с которым сохраняются результаты расчетов процессов. Не меньше MaxTimeIncrement
		/// </summary>
		public Double SavePeriod
		{
			get
			{
				// The save period never falls below the time step. For example, a step of 60 and a
				// stored period of 30 read back as 60, while the stored 30 is kept and returns
				// once the step is reduced to 30 or less.
				if (_resultsSaveTimeDelta >= MaxTimeIncrement)
				{
					return _resultsSaveTimeDelta;
				}

				return MaxTimeIncrement;
			}
			set
			{
				// Zero and negative periods are silently ignored, leaving the previous value.
				if (value <= 0)
				{
					return;
				}
				_resultsSaveTimeDelta = value;
			}
		}

		/// <summary>
		/// Флаг, позволяющий использовать данные расчета для более раннего момента времени
		/// в том случае, если для запрошенного момента времени
		/// отсутствует соответствующий набор данных.
		/// </summary>
		public Boolean UsePreviousStepDataInterpolation { get; set; }

		/// <summary>
		/// Флаг, определяющий необходимость учета в расчете только видимых горных выработок
		/// </summary>
		public Boolean UseVisibleRibsOnly { get; set; }

		/// <summary>
		/// Включать ли в расчет теплоту стен.
		/// </summary>
		public Boolean HasWallHeat { get; set; }

		/// <summary>
		/// Включать ли в расчет теплоту источников.
		/// </summary>
		public Boolean HasHeatSources
		{
			// Heat sources count only while the heat and gas release display mode is enabled in
			// the scene. WriteXml saves this effective value, so a file saved with the mode off
			// stores false even if the flag was set.
			get { return BRASAREX.WelmeRen.Common.IoC.Scene.HasDisplayModeEnabled(DisplayHeatAndGasReleaseModeId) && _hasHeatSources; }
			set { _hasHeatSources = value; }
		}

		/// <summary>
		/// Включать ли в расчет выделение метана в выработках.
		/// </summary>
		public Boolean HasGasSources { get; set; }

		/// <summary>
		/// Включать ли в расчет выделение влаги в выработках
		/// </summary>
		public Boolean HasHumiditySources { get; set; }

		/// <summary>
		/// Включать ли в расчет автосжатие воздуха.
		/// </summary>
		public Boolean HasAutoCompression { get; set; }

		/// <summary>
		/// Включать ли в расчет вентиляцию.
		/// </summary>
		public Boolean HasNaturalVentilation { get; set; }

		/// <summary>
		/// Следует ли выполнять расчет теплы и газа по влажности воздуха
		/// </summary>
		public Boolean HasHumidity { get; set; }

		/// <summary>
		/// Следует ли выполнять расчет теплы и газа по температуре воздуха
		/// </summary>
		public Boolean HasAirTemperature { get; set; }

		/// <summary>
		/// Выполнять ли расчет температуры воздуха в выработках в зависимости от теплоотдачи массива горных
		/// пород.
		/// </summary>
		public Boolean HasAirPersistence { get; set; }

		/// <summary>
		/// Производить ли перерасчет расходов воздуха в сопротивлениях выработок в результате повышения
		/// температуры.
		/// </summary>
		public Boolean RecalculateAir { get; set; }


		/// <summary>
		/// Флаг, указывающий, надо ли использовать расходы воздуха, определённые в результате
		/// служебной депрессионной съемки,вместо расходов, определяемых в расчёте естественной вентиляции.
		/// </summary>
		public Boolean UseVentSurveyQs { get; set; }

		/// <summary>
		/// Идентификатор модели, на основе которой была создана настоящая модель
		/// </summary>
		public Guid? PreviousModelId { get; set; }

		/// <summary>
		/// Не сохранять результаты расчета
		/// </summary>
		public Boolean DoNotSaveModelData { get; set; }

		/// <summary>
		/// Интервал сохранения результатов расчета
		/// </summary>
		public Double? LastResultsSaveTimeDelta { get; set; }

		/// <summary>
		/// Имя файла, в котором сохранены результаты расчета
		/// </summary>
		public String DataFileName { get; set; }

		/// <summary>
		/// Results are loaded once, on first access through Data, AddRibData or EnsureRibData. The
		/// dictionary is created before the load starts, so a re-entrant call during loading
		/// returns at once instead of loading again. A null or empty DataFileName gives an empty
		/// set.
		/// </summary>
		private void EnsureRibDataIsLoaded()
		{
			if (_ribDataLists != null)
			{
				return;
			}

			_ribDataLists = new Dictionary<Guid, RibModelDataList>();

			if (String.IsNullOrEmpty(DataFileName))
			{
				return;
			}

			var timeConsumingProcess = new TimeConsumingProcess
			{
				OperationName = IoC.LanguageIsEnglish ? "Reading the model data" : "Загрузка данных модели"
			};

			// Loading runs on a separate thread with a progress dialog, which may be owned by the
			// shell window when there is one.
			timeConsumingProcess.ExecuteOnSeparateThread(LoadRibData, false, IoC.Shell?.OwnerForDialogs);
		}

		/// <summary>
		/// Загрузить результаты расчета из указанного файла
		/// </summary>
		/// <param name="fileName">путь и имя файла, из которого загружаются результаты</param>
		public void LoadRibDataFromFile(String fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			using (var fileStream = File.OpenRead(fileName))
			using (
			GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Decompress))
			using (XmlReader reader = XmlReader.Create(gzipStream))
			{
				// An empty file counts as having no results. The check is made on the raw file
				// length before any decompression is attempted.
				if (fileStream.Length == 0)
				{
					return;
				}

				XmlHelper.ReadXmlTag(reader, null, () =>
				{
					while (reader.IsStartElement())
					{
						// Reading stops at the first child that is not an rdl element, so later
						// airway lists after an unknown element are skipped.
						if (reader.LocalName != "rdl")
						{
							break;
						}

						var ribModelDataList = new RibModelDataList();
						ribModelDataList.ReadXml(reader);
						// Lists are keyed by airway id; a repeated id in the file replaces the
						// earlier list.
						AddRibData(ribModelDataList);
					}
				});
			}
		}

		/// <summary>
		/// With no shell the dictionary stays empty and is not reloaded until UnloadData or
		/// ClearData resets it to null.
		/// </summary>
		private void LoadRibData()
		{
			var shell = BRASAREX.WelmeRen.Common.IoC.Shell;
			if (shell == null)
			{
				return;
			}

			var dataProvider = shell.DataProvider;

			ErrorHandler.TryExecuteFileAction(() =>
			{
				// The document is exported to a temporary local file, read, then deleted; an empty
				// name means nothing is stored under DataFileName.
				String fileName = dataProvider.ExportDocument(DataFileName, true);
				if (String.IsNullOrEmpty(fileName))
				{
					return;
				}
				LoadRibDataFromFile(fileName);
				File.Delete(fileName);
			});
		}

		/// <summary>
		/// Коллекция результатов расчета в указанный момент времени.
		/// </summary>
		public IDictionary<Guid, RibModelDataList> Data
		{
			get
			{
				EnsureRibDataIsLoaded();
				return _ribDataLists;
			}
		}

		/// <summary>
		/// Добавить результат расчета в коллекцию результатов в указанный момент времени.
		/// </summary>
		/// <param name="ribDataList">Коллекция результатов расчета в указанный момент времени</param>
		public void AddRibData(RibModelDataList ribDataList)
		{
			if (ribDataList == null)
			{
				throw new ArgumentNullException("ribDataList");
			}
			EnsureRibDataIsLoaded();

			if (!_ribDataLists.ContainsKey(ribDataList.RibId))
			{
				_ribDataLists.Add(ribDataList.RibId, ribDataList);
			}
			else
			{
				_ribDataLists[ribDataList.RibId] = ribDataList;
			}
		}

		/// <summary>
		/// Защищает список результатов расчета для заданного ребра от отсутствия значения по ключу
		/// "Ребро".
		/// </summary>
		/// <param name="ribId">Идентификатор ребра, для которого нужно создать список результатов
		/// расчета.</param>
		public RibModelDataList EnsureRibData(Guid ribId)
		{
			EnsureRibDataIsLoaded();

			if (!_ribDataLists.ContainsKey(ribId))
			{
				_ribDataLists.Add(ribId, new RibModelDataList { RibId = ribId });
			}

			return _ribDataLists[ribId];
		}

		// ReSharper disable InconsistentNaming
		private readonly List<HeatSourceSchedule> _sourceSchedules = new List<HeatSourceSchedule>();

		/// <summary>
		/// Перечисление графиков включения источников тепловыделения
		/// </summary>
		public IEnumerable<HeatSourceSchedule> SourceSchedules
		{
			// AsReadOnly wraps the list rather than copying it, so callers see later additions but
			// cannot modify it.
			get { return _sourceSchedules.AsReadOnly(); }
		}

		/// <summary>
		/// Добавить график включения источников тепловыделения
		/// </summary>
		/// <param name="schedule">график, который надо добавить</param>
		public void AddSourceSchedule(HeatSourceSchedule schedule)
		{
			if (schedule == null)
			{
				throw new ArgumentNullException("schedule");
			}
			// Duplicates are detected by HeatSourceSchedule equality; adding an equal schedule
			// twice has no effect.
			if (!_sourceSchedules.Contains(schedule))
			{
				_sourceSchedules.Add(schedule);
			}
		}

		/// <summary>
		/// Удалить график включения источников тепловыделения
		/// </summary>
		/// <param name="schedule">график, который нужно удалить</param>
		public void RemoveSourceSchedule(HeatSourceSchedule schedule)
		{
			if (schedule == null)
			{
				throw new ArgumentNullException("schedule");
			}
			if (_sourceSchedules.Contains(schedule))
			{
				_sourceSchedules.Remove(schedule);
			}
		}

		private readonly Dictionary<Guid, FanSchedule> _fanSchedules = new Dictionary<Guid, FanSchedule>();

		/// <summary>
		/// Перечисление графиков работы вентиляторов
		/// </summary>
		public IEnumerable<FanSchedule> FanSchedules
		{
			// The returned value collection stays live over the dictionary; changing schedules
			// while it is being enumerated throws.
			get { return _fanSchedules.Values; }
		}

		/// <summary>
		/// Добавить график работы вентилятора
		/// </summary>
		/// <param name="schedule">график, который надо добавить</param>
		public void AddFanSchedule(FanSchedule schedule)
		{
			if (schedule == null)
			{
				throw new ArgumentNullException("schedule");
			}
			// Only one schedule is kept per fan; a second schedule for the same FanId is ignored,
			// not replaced.
			if (!_fanSchedules.ContainsKey(schedule.FanId))
			{
				_fanSchedules.Add(schedule.FanId, schedule);
			}
		}

		/// <summary>
		/// Удалить график работы вентилятора
		/// </summary>
		/// <param name="schedule">график, который нужно удалить</param>
		public void RemoveFanSchedule(FanSchedule schedule)
		{
			if (schedule == null)
			{
				throw new ArgumentNullException("schedule");
			}
			if (_fanSchedules.ContainsKey(schedule.FanId))
			{
				_fanSchedules.Remove(schedule.FanId);
			}
		}

		/// <summary>
		///  Выгрузить из памяти результаты расчета, если это разрешено
		/// </summary>
		public void UnloadData()
		{
			// While the flag is set, the results stay in memory. Otherwise the next access reloads
			// them from the stored document, and any unsaved results are lost.
			if (DoNotUnloadDataFromMemory)
			{
				return;
			}
			_ribDataLists = null;
		}

		/// <summary>
		/// Флаг, указывающий, что не следует выгружать данные из памяти полностью, а можно очистить только
		/// некоторые коллекции в них
		/// </summary>
		public Boolean DoNotUnloadDataFromMemory { get; set; }

		/// <summary>
		/// Полностью очистить результаты расчетов и удалить файл, в котором эти результаты сохранялись
		/// </summary>
		public void ClearData()
		{
			// This leaves an empty, loaded set, so later access does not reload the file being
			// deleted. The file name is kept, so the next save writes to the same key.
			_ribDataLists = null;
			_ribDataLists = new Dictionary<Guid, RibModelDataList>();
			if (!String.IsNullOrEmpty(DataFileName))
			{
				ErrorHandler.TryExecuteFileAction(() => IoC.Shell?.DataProvider?.DeleteDocument(DataFileName));
			}
		}

		// ReSharper restore InconsistentNaming

		#region IXmlSerializable Members

		/// <summary>
		/// Метод должен быть защищен от разрывов последовательности.
		/// </summary>
		/// <param name="reader">Объект для считывания из файла.</param>
		public void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Results held before the read are dropped, not cleared, so they are fetched lazily
			// later from the file name read below.
			if (_ribDataLists != null)
			{
				_ribDataLists = null;
			}

			// Heat-source and fan schedules are both cleared before reading, so only the
			// schedules in the XML remain.
			_sourceSchedules.Clear();
			_fanSchedules.Clear();

			XmlHelper.ReadXmlTag(reader, () =>
			{
				// A missing id keeps the Guid made by the constructor rather than producing an
				// empty one.
				Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, false) ?? Id;
				DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, false) ?? "";
				LimitSavedPartCount = XmlHelper.ReadBoolAttribute(reader, LimitSavedPartCountAttribute, false) ?? true;
				MaxSavedPartCount = XmlHelper.ReadIntAttribute(reader, MaxSavedPartCountAttribute, false) ??
									DefaultMaxSavedPartCount;
				MinQ = XmlHelper.ReadDoubleAttribute(reader, MinQAttribute, false) ?? DefaultMinQ;
				InputAirT = XmlHelper.ReadDoubleAttribute(reader, InputAirTemperatureAttribute, false) ??
							DefaultInputAirTemperature;
				InputAirHumidity = XmlHelper.ReadDoubleAttribute(reader, InputAirHumidityAttribute, false) ??
								   DefaultInputAirHumidity;
				InputGasConcentration = XmlHelper.ReadDoubleAttribute(reader, InputGasConncentrationAttribute, false) ??
										0;
				EndTime = XmlHelper.ReadDoubleAttribute(reader, EndTimeAttribute, false) ?? DefaultEndTime;
				MaxTimeIncrement = XmlHelper.ReadDoubleAttribute(reader, MaxModelTimeIncrementAttribute, false) ??
								   DefaultTimeDelta;
				// A missing checkTimeDelta attribute reads as true although the constructor's
				// default is false.
				CheckModelTimeIncrement = XmlHelper.ReadBoolAttribute(reader, CheckModelTimeIncrementAttribute, false) ?? true;
				// The save period is read after MaxTimeIncrement, but the SavePeriod getter
				// compares lazily, so the order of these two lines does not change the result.
				SavePeriod = XmlHelper.ReadDoubleAttribute(reader, DefaultSaveTimeDeltaAttribute, false) ??
							 DefaultSaveTimeDelta;
				RecalculateAir = XmlHelper.ReadBoolAttribute(reader, AirDishargeRecalculationAttribute, false) ?? true;
				HasNaturalVentilation = XmlHelper.ReadBoolAttribute(reader, HasNaturalVentilationAttribute, false) ?? true;
				HasWallHeat = XmlHelper.ReadBoolAttribute(reader, HasWallHeatAttribute, false) ?? true;
				HasAutoCompression = XmlHelper.ReadBoolAttribute(reader, HasAirAutoCompressionAttribute, false) ?? true;
				// This goes through the setter, which stores the raw flag; the getter also
				// requires the time display mode to be enabled in the scene.
				HasHeatSources = XmlHelper.ReadBoolAttribute(reader, HasHeatSourcesAttribute, false) ?? true;
				HasGasSources = XmlHelper.ReadBoolAttribute(reader, HasGasAttribute, false) ?? true;
				HasHumiditySources = XmlHelper.ReadBoolAttribute(reader, HasHumiditySourcesAttribute, false) ?? true;
				HasHumidity = XmlHelper.ReadBoolAttribute(reader, HasHumidityAttribute, false) ?? true;
				HasAirTemperature = XmlHelper.ReadBoolAttribute(reader, HasAirTemperatureAttribute, false) ?? true;
				HasAirPersistence = XmlHelper.ReadBoolAttribute(reader, HasAirPersistenceAttribute, false) ?? true;
				UseVisibleRibsOnly = XmlHelper.ReadBoolAttribute(reader, UseVisibleRibsOnlyAttribute, false) ?? false;
				UseVentSurveyQs = XmlHelper.ReadBoolAttribute(reader, UseVentSurveyQsAttribute, false) ?? false;
				// The min and max setters do not check each other; if a file holds min above max,
				// both getters return the smaller or larger of the pair as needed, so the range
				// never appears inverted.
				MaxTolerableAirT = XmlHelper.ReadDoubleAttribute(reader, MaxTolerableAirAttribute, false) ??
								   DefaultMaxTolerableAirTemperature;
				MinTolerableAirT = XmlHelper.ReadDoubleAttribute(reader, MinTolerableAirTAttribute, false) ??
								  DefaultMinTolerableAirTemperature;
				AirTColorSchema = XmlHelper.ReadIntAttribute(reader, AirTColorSchemaAttribute, false) ?? 0;
				MaxTolerableHumidity = XmlHelper.ReadDoubleAttribute(reader, MaxTolerableHumidityAttribute, false) ??
									 DefaultMaxTolerableHumidity;
				MinTolerableHumidity = XmlHelper.ReadDoubleAttribute(reader, MinTolerableHumidityAttribute, false) ??
									  DefaultMinTolerableHumidity;
				HumidityColorSchema = XmlHelper.ReadIntAttribute(reader, HumidityColorSchemaAttribute, false) ?? 0;
				MaxTolerableGasConcentration = XmlHelper.ReadDoubleAttribute(reader, MaxTolerableGasConcentrationAttribute, false) ??
									 DefaultMaxTolerableGasConcentration;
				MinTolerableGasConcentration = XmlHelper.ReadDoubleAttribute(reader, MinTolerableGasConcentrationAttribute, false) ??
									  DefaultMinTolerableGasConcentration;
				GasConcentrarionColorSchema = XmlHelper.ReadIntAttribute(reader, GasConcentrationColorSchemaAttribute, false) ?? 0;
				MaxTolerableAirQ = XmlHelper.ReadDoubleAttribute(reader, MaxTolerableAirQAttribute, false) ??
								   DefaultMaxTolerableAirQ;
				MinTolerableAirQ = XmlHelper.ReadDoubleAttribute(reader, MinTolerableAirQAttribute, false) ??
								  DefaultMinTolerableAirQ;
				// The default colour scheme for air flow is 2 while the other schemes default to
				// 0.
				AirQColorSchema = XmlHelper.ReadIntAttribute(reader, AirQColorSchemaAttribute, false) ?? 2;
				DataFileName = XmlHelper.ReadStringAttribute(reader, DataFileNameAttribute, false);
				PreviousModelId = XmlHelper.ReadGuidAttribute(reader, PreviousModelIdAttribute, false);
				DoNotSaveModelData = XmlHelper.ReadBoolAttribute(reader, DoNotSaveModelDataAttribute, false) ?? false;
				LastResultsSaveTimeDelta = XmlHelper.ReadDoubleAttribute(reader, SaveTimeIntervalAttribute, false);
				UsePreviousStepDataInterpolation =
					XmlHelper.ReadBoolAttribute(reader, UsePreviousStepDataInterpolationAttribute, false) ?? true;
				// A model saved without a data file name gets a fresh random one, so each model
				// always has a store key for its results.
				if (String.IsNullOrEmpty(DataFileName))
				{
					GenerateNewDataFileName();
				}
			}, () =>
			{
				// Each check runs for the current child element; the tags can appear in any order,
				// and an unrecognised child is left to XmlHelper.
				if (reader.LocalName == HeatSourceSchedulesTag)
				{
					XmlHelper.ReadXmlTag(reader, null, () =>
					{
						// This loop ends only when schedule.ReadXml moves the reader past its own
						// element to a differently named node.
						while (reader.LocalName == "schedule")
						{
							var schedule = new HeatSourceSchedule();
							schedule.ReadXml(reader);
							AddSourceSchedule(schedule);
						}
					});
				}

				if (reader.LocalName == FanSchedulesTag)
				{
					XmlHelper.ReadXmlTag(reader, null, () =>
					{
						while (reader.LocalName == "ventSchedule")
						{
							var schedule = new FanSchedule();
							schedule.ReadXml(reader);
							AddFanSchedule(schedule);
						}
					});
				}

				// The atmosphere parameters are read into the instance made by the constructor,
				// which has no public setter.
				if (reader.LocalName == "atmosphereParams")
				{
					AtmosphereVariation.ReadXml(reader);
				}
			});
		}


		/// <summary>
		/// Процедура выполняет сохранение модели расчета в XML
		/// </summary>
		/// <param name="writer">Объект для записи в файл.</param>
		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, XmlTag, () =>
			{
				writer.WriteAttributeString(IdAttribute, Id.ToString());
				writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
				writer.WriteAttributeString(LimitSavedPartCountAttribute, LimitSavedPartCount.ToString());
				writer.WriteAttributeString(MaxSavedPartCountAttribute,
					MaxSavedPartCount.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinQAttribute, MinQ.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(InputAirTemperatureAttribute,
					InputAirT.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(InputAirHumidityAttribute,
					InputAirHumidity.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(InputGasConncentrationAttribute,
					InputGasConcentration.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(EndTimeAttribute, EndTime.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MaxModelTimeIncrementAttribute,
					MaxTimeIncrement.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(CheckModelTimeIncrementAttribute, CheckModelTimeIncrement.ToString());
				writer.WriteAttributeString(DefaultSaveTimeDeltaAttribute, (SavePeriod).ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(AirDishargeRecalculationAttribute, RecalculateAir.ToString());
				writer.WriteAttributeString(HasNaturalVentilationAttribute, HasNaturalVentilation.ToString());
				writer.WriteAttributeString(HasWallHeatAttribute, HasWallHeat.ToString());
				writer.WriteAttributeString(HasAirAutoCompressionAttribute, HasAutoCompression.ToString());
				writer.WriteAttributeString(HasHeatSourcesAttribute, HasHeatSources.ToString());
				writer.WriteAttributeString(HasGasAttribute, HasGasSources.ToString());
				writer.WriteAttributeString(HasHumiditySourcesAttribute, HasHumiditySources.ToString());
				writer.WriteAttributeString(HasHumidityAttribute, HasHumidity.ToString());
				writer.WriteAttributeString(HasAirTemperatureAttribute, HasAirTemperature.ToString());
				writer.WriteAttributeString(HasAirPersistenceAttribute, HasAirPersistence.ToString());
				writer.WriteAttributeString(UseVisibleRibsOnlyAttribute, UseVisibleRibsOnly.ToString());
				writer.WriteAttributeString(UseVentSurveyQsAttribute, UseVentSurveyQs.ToString());
				writer.WriteAttributeString(MaxTolerableAirAttribute,
					MaxTolerableAirT.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinTolerableAirTAttribute,
					MinTolerableAirT.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(AirTColorSchemaAttribute,
					AirTColorSchema.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MaxTolerableHumidityAttribute,
					MaxTolerableHumidity.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinTolerableHumidityAttribute,
					MinTolerableHumidity.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(HumidityColorSchemaAttribute,
					HumidityColorSchema.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MaxTolerableGasConcentrationAttribute,
					MaxTolerableGasConcentration.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinTolerableGasConcentrationAttribute,
					MinTolerableGasConcentration.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(GasConcentrationColorSchemaAttribute,
					GasConcentrarionColorSchema.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MaxTolerableAirQAttribute,
					MaxTolerableAirQ.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinTolerableAirQAttribute,
					MinTolerableAirQ.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(AirQColorSchemaAttribute,
					AirQColorSchema.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(DataFileNameAttribute, DataFileName);
				if (PreviousModelId != null)
				{
					writer.WriteAttributeString(PreviousModelIdAttribute, PreviousModelId.Value.ToString());
				}
				writer.WriteAttributeString(DoNotSaveModelDataAttribute, DoNotSaveModelData.ToString());
				if (LastResultsSaveTimeDelta != null)
				{
					writer.WriteAttributeString(SaveTimeIntervalAttribute, LastResultsSaveTimeDelta.Value.ToString(CultureInfo.InvariantCulture));
				}

				writer.WriteAttributeString(UsePreviousStepDataInterpolationAttribute, UsePreviousStepDataInterpolation.ToString());

				if (_sourceSchedules.Count > 0)
				{
					XmlHelper.WriteXmlTag(writer, HeatSourceSchedulesTag, () =>
					{
						foreach (var sourceSchedule in _sourceSchedules)
						{
							sourceSchedule.WriteXml(writer);
						}
					});
				}

				if (_fanSchedules.Count > 0)
				{
					XmlHelper.WriteXmlTag(writer, FanSchedulesTag, () =>
					{
						foreach (FanSchedule sch in _fanSchedules.Values)
						{
							sch.WriteXml(writer);
						}
					});
				}

				AtmosphereVariation.WriteXml(writer);

			});

			// Results are uploaded only when they were loaded or produced in this session; if Data
			// was never touched, _ribDataLists is null and the stored document is left as it was
			// rather than overwritten with an empty set.
			if (String.IsNullOrEmpty(DataFileName) || _ribDataLists == null)
			{
				return;
			}

			// The results go through a temporary file because the data provider imports documents
			// from a path; the temp file is deleted after import, and file errors are routed
			// through ErrorHandler so the settings XML written above stays valid.
			ErrorHandler.TryExecuteFileAction(() =>
			{

				var fileName = Path.GetTempFileName();
				SaveRibDataListsToFile(fileName);
				var shell = BRASAREX.WelmeRen.Common.IoC.Shell;
				// With no shell the temp file is still written and deleted, but nothing is stored.
				shell?.DataProvider.ImportDocument(fileName, Document.DocumentTypes.Service, DataFileName);
				File.Delete(fileName);
			});
		}

		/// <summary>
		/// Сохранить результаты расчета текущей модели в заданный файл
		/// </summary>
		/// <param name="fileName">путь и имя файла</param>
		public void SaveRibDataListsToFile(String fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			// File.OpenWrite does not truncate an existing file, so writing into a file longer
			// than the new output would leave trailing bytes; Path.GetTempFileName supplies an
			// empty file here.
			using (var file = File.OpenWrite(fileName))
			// ReSharper disable AssignNullToNotNullAttribute
			using(GZipStream gzipStream = new GZipStream(file, CompressionMode.Compress))
			using (XmlTextWriter writer = new XmlTextWriter(gzipStream, Encoding.Unicode))
				// ReSharper restore AssignNullToNotNullAttribute
			{
				XmlHelper.WriteXmlTag(writer, HeatModelDataTag, () =>
				{
					// When DoNotSaveModelData is set the file still gets an empty heatModelData
					// root, so a later load reads it without error and finds no airway lists.
					if (!DoNotSaveModelData)// если не установлен флаг, то данные сохраняем
					{
						List<RibModelDataList> results = _ribDataLists.Values.ToList();
						for (int i = 0; i < results.Count; i++)
						{
							results[i].WriteXml(writer);
						}
					}
				});
			}
		}
		#endregion
		/// <summary>
		/// Метод реализации неиспользуемого интерфейса IXmlSerializable.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Описанные поля модели
		/// </summary>
		private string _name;
		private Dictionary<Guid, RibModelDataList> _ribDataLists;
		private double _maxTolerableAirT;
		private double _minTolerableAirT;
		private double _maxTolerableHumidity;
		private double _minTolerableHumidity;
		private double _maxTolerableGasConcentration;
		private double _minTolerableGasConcentration;
		private double _maxTolerableAirQ;
		private double _minTolerableAirQ;
		private double _resultsSaveTimeDelta;
		private double _minQ = DefaultMinQ;
		private int _maxSavedPartCount = DefaultMaxSavedPartCount;
	}
}
