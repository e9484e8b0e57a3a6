using System;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Интерфейс метода выполнения расчетов вентиляции
	/// </summary>
	public interface IAirCalculationMethod
	{
		/// <summary>
		/// Максимальная погрешность и метода
		/// </summary>
		double MaxError { get; set; }

		/// <summary>
		/// Шаг корректировки подслоя для метода поконтурных расходов
		/// </summary>
		double ContourFlowMethodFactorStep { get; set; }

		/// <summary>
		/// Максимально допустимое количество итераций
		/// </summary>
		int MaxIterationCount { get; set; }

		/// <summary>
		/// Фактическое количество итераций в ходе последнего расчета
		/// </summary>
		int ActualIterationCount { get; }

		/// <summary>
		/// Сохранять расходы ветвей перед началом выполнения расчетов
		/// </summary>
		bool SaveInitialQs { get; set; }

		/// <summary>
		/// Рассчитывать местные сопротивления горных выработок
		/// </summary>
		bool CalculateLocalResistances { get; set; }

		/// <summary>
		/// Плотность воздуха
		/// </summary>
		double AirDensity { get; set; }

		/// <summary>
		/// Максимальная ошибка рассчитанной схемы
		/// </summary>
		double ResultError { get; }

		/// <summary>
		/// Выполнение расчета сети
		/// </summary>
		/// <typeparam name="RibType">Тип ветви сети</typeparam>
		/// <param name="net">Сеть, расчет которой нужно выполнить</param>
		/// <param name="continueAction">Действие, определяющее необходимость продолжать вычисления</param>
		/// <param name="pressureCorrector">Делегат корректировки сопротивления ветви на естественную тягу</param>
		/// <param name="pressureDerivativeCorrector">Делегат корректировки производной ветви по расходу на производную естественной тяги</param>
		/// <returns>Необходимость перерасчета сочленения</returns>
		bool Calculate<RibType, NodeType>(Net<RibType, NodeType> net, Func<int?> continueAction = null, Func<RibType, double> pressureCorrector = null,
			Func<RibType, double> pressureDerivativeCorrector = null)
			where RibType : AiredRib, new()
			where NodeType : AiredNode, new();

		/// <summary>
		/// Сообщение об ошибке вычислений
		/// </summary>
		string ErrorMessage { get; }

		/// <summary>
		/// Событие возникает при завершении прохождения сети на очередной итерации
		/// </summary>
		event EventHandler IterationIsOver;
	}
}
