using BRASAREX.WelmeRen.Common;
using System.ComponentModel;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Способ установки вентиляторов
	/// </summary>
	public enum FanInstallationTypes
	{
		/// <summary>
		/// Внутри перемычки
		/// </summary>
		[Description("Внутри перемычки")]
		InsideBulkhead,

		/// <summary>
		/// Без перемычки
		/// определяет мест. сопротивление по известной скорости
		/// </summary>
		[Description("Без перемычки")]
		WithoutBulkhead,

		/// <summary>
		/// Перед смесительной камерой
		/// определяет мест. сопротивление по известной скорости и полным сопротивлением ствола
		/// </summary>
		[Description("Перед смесительной камерой")]
		BeforeMixingChamber
	}

	/// <summary>
	/// Тепловые модели для углепородного массива
	/// </summary>
	public enum HeatModelTypes
	{
		/// <summary>
		/// The first member, value 0, is also what an unset field of this type holds.
		/// </summary>
		[Description("Модель по умолчанию")]
		Default,
		/// <summary>
		/// Пожар
		/// </summary>
		[Description("Горнопожарные работы")]
		Fire,
		/// <summary>
		/// Выброс метана и углекислого газа
		/// </summary>
		[Description("Выбросы и вытеснения газа")]
		GasEmission
	}

	/// <summary>
	/// Тип вентилятора
	/// </summary>
	public enum FanTypes
	{
		/// <summary>
		/// По постоянному давлению
		/// </summary>
		[Description("По постоянному давлению")]
		FixedPressure = 0,
		/// <summary>
		/// По характеристике Q-P
		/// </summary>
		[Description("По характеристике Q-P")]
		PressureCurve = 1,
		/// <summary>
		/// По постоянному расходу
		/// </summary>
		[Description("По постоянному расходу")]
		FixedQ = 2,
		[Description("Временный")]
		Temp = 3,
		[Description("Аварийный")]
		Emergency = 4
	}

	/// <summary>
	/// Тип воздуха: свежий или исходящий
	/// </summary>
	public enum AirflowTypes
	{
		/// <summary>
		/// Свежий воздух
		/// </summary>
		Fresh = 0,

		/// <summary>
		/// Исходящий воздух
		/// </summary>
		Used = 1
	}

	/// <summary>
	/// Тип преобразования воздуха: что во что
	/// </summary>
	public enum AirflowConversions
	{
		/// <summary>
		/// No conversion, value 0, is what an unset field of this type holds.
		/// </summary>
		None = 0,

		/// <summary>
		/// К свежему
		/// </summary>
		ToFresh = 1,

		ToUsed = 2
	}

	/// <summary>
	/// Тип конвективного теплообмена в горной выработке
	/// </summary>
	public enum RibHeatCalculationTypes
	{
		/// <summary>
		/// Расчетный режим: в каждый временной период моделируемого процесса передача тепла между воздухом и породой соответствует стационарному процессу
		/// </summary>
		[Description("Расчетный режим")]
		ByDesign = 0,

		/// <summary>
		/// Режим по результатам тепловой съемки
		/// </summary>
		[Description("Режим по результатам тепловой съемки")]
		ByHeatSurvey = 1
	}

	/// <summary>
	/// Тип влагообмена в горной выработке
	/// </summary>
	public enum RibHumidityCalculationTypes
	{
		/// <summary>
		/// Режим, соответствующий результатам съемки
		/// </summary>
		[Description("По фактическим данным")]
		ByActualData = 0,

		/// <summary>
		/// Расчетный режим: в каждый временной период моделируемого процесса передача массы между воздухом и породой соответствует стационарному процессу
		/// </summary>
		[Description("По режиму проектирования")]
		ByDesign = 1,
	}

	/// <summary>
	/// Метод расчета температуры поверхности породы в горной выработке
	/// </summary>
	public enum RibWallTCalculationTypes
	{
		/// <summary>
		/// По средней температуре воздуха в горной выработке
		/// </summary>
		[Description("Зачение температуры на поверхности породы по средней температуре")]
		FromRibNodes = 0,

		/// <summary>
		/// По температурному полю
		/// </summary>
		[Description("Зачение температуры на поверхности породы по рассчитанному температурному полю")]
		FromRockHeatModel = 1
	}

	/// <summary>
	/// Методика расчета вспомогательного теплового потока, используемого при расчете
	/// определяет способ расчета температуры поверхности горного массива в горной выработке
	/// </summary>
	public enum FireTCalculationTypes
	{
		/// <summary>
		/// Value 0 is the default for an unset field of this type.
		/// </summary>
		[Description("С учетом мощности теплового потока")]
		ByPower = 0,

		/// <summary>
		/// Value 1 leaves the value to be entered by the user.
		/// </summary>
		[Description("Определяется пользователем")]
		UserDefined = 1
	}

	/// <summary>
	/// Метод расчета сопротивления горной выработки:
	///	- По вентиляции до проведения
	///	- По результатам депрессионной съемки
	///	- Определяется пользователем
	/// </summary>
	public enum AirRCalculationTypes
	{
		/// <summary>
		/// No explicit values are given, so members count from 0 in declaration order; reordering
		/// them changes the stored numbers.
		/// </summary>
		[Description("По вентиляции до проведения")]
		ByDesign,

		[Description("По результатам депрессионной съемки")]
		BySurvey,

		[Description("Определяется пользователем")]
		UserDefined
	}

	/// <summary>
	/// Тип режима выброса
	/// </summary>
	public enum VariationTypes
	{
		/// <summary>
		/// Values are set explicitly, so any saved numbers stay tied to their meaning if members
		/// are moved.
		/// </summary>
		[Description("Без колебаний")]
		NoVariation = 0,

		/// <summary>
		/// One full cycle per year.
		/// </summary>
		[Description("Цикл 1 год")]
		OneYearCycle = 1,

		/// <summary>
		/// One full cycle per day.
		/// </summary>
		[Description("Цикл 24 часа")]
		TwentyFourHourCycle = 2,
	}

	/// <summary>
	/// Источник данных для минимального расхода воздуха
	/// </summary>
	public enum MinQSources
	{
		/// <summary>
		/// Список перемычек
		/// </summary>
		[Description("Список перемычек")]
		Bulkheads,

		/// <summary>
		/// Список выемочных участков и подготовительных забоев и т.п. (МВУ)
		/// </summary>
		[Description("Список выемочных участков и т.п. (МВУ)")]
		MineSections,
	}

	/// <summary>
	/// Тип горной выработки подземного сооружения
	/// </summary>
	public enum StationCrossSectionTypes
	{
		/// <summary>
		/// По заданному периметру и площади сечения
		/// </summary>
		[Description("По задаваемым величинам периметра и площади")]
		UserDefined,

		/// <summary>
		/// Круглое сечение
		/// </summary>
		[Description("Круглое сечение")]
		Circle,

		/// <summary>
		/// Прямоугольное сечение
		/// </summary>
		[Description("Прямоугольное сечение")]
		Rectangle,

		/// <summary>
		/// Трапециидальное сечение
		/// </summary>
		[Description("Трапециидальное сечение")]
		Trapezium,

		/// <summary>
		/// Арочное сечение
		/// </summary>
		[Description("Арочное сечение")]
		Arc
	}

	/// <summary>
	/// Тип обмена выбросами между воздухом и породой
	/// </summary>
	public enum RibHumidityExchangeTypes
	{
		/// <summary>
		/// Обмен выбросами отсутствует
		/// </summary>
		[Description("Выбросы из окружающей породы не поступают в воздух")]
		NoExchange,

		/// <summary>
		/// Обмен за счет испарения/конденсации
		/// </summary>
		[Description("Влага окружающей породы поступает в воздух за счет испарения и/или конденсации")]
		Evaporation
	}
}
