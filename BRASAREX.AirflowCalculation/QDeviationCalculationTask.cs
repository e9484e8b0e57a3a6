/*
 * Estimates how much each airway's flow varies when resistances are uncertain. Run solves the net
 * once and records each rib's resistance and flow as the baseline. It then repeats
 * GlobalIterationCount passes: each pass scales every resistance by a random factor in [0.66,
 * 1.34), zeroes the flows, solves again and collects each rib's Q. Afterwards, on the UI thread,
 * CalculateQDeviation turns the samples into a relative deviation and a guaranteed flow for each
 * rib and writes them to scene ribs, and SaveInitialQs writes the baseline flows back. If any
 * solve fails, the passes stop and nothing is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class QDeviationCalculationTask : TaskBase
	{
		/// <summary>
		/// Clearing first discards baselines from an earlier Run. If a rib id appears more than
		/// once, the first one seen keeps its values.
		/// </summary>
		private void SaveRibInitialRibParams(Net<AiredRib, AiredNode> net)
		{
			_initialResistances.Clear();
			_initialQs.Clear();
			foreach (var rib in net.Ribs.ToList())
			{
				if (!_initialResistances.ContainsKey(rib.Id))
					_initialResistances.Add(rib.Id, rib.FixedResistance);
				if (!_initialQs.ContainsKey(rib.Id))
					_initialQs.Add(rib.Id, rib.Q);
			}
		}

		/// <summary>
		/// Each pass scales from the baseline rather than from the previous pass, so the changes do
		/// not compound. For a baseline of 2.0, μ = 0.5 gives 2.0 × 1.0 = 2.0, and μ = 0 gives
		/// 1.32. Ribs without a baseline keep their current resistance.
		/// </summary>
		private void SetRandomRibResistances(Net<AiredRib, AiredNode> net)
		{
			foreach (var rib in net.Ribs.ToList())
			{
				if (!_initialResistances.ContainsKey(rib.Id)) continue;
				var initResistance = _initialResistances[rib.Id];
				var μ = _random.NextDouble();
				rib.FixedResistance = initResistance * (0.66D + 0.68D * μ);
			}
		}

		/// <summary>
		/// Run replaces this with a new instance seeded from Environment.TickCount.
		/// </summary>
		private Random _random = new Random();

		public int GlobalIterationIndex { get; set; }

		public double ActualIterationCount => _method.ActualIterationCount;

		public IAirCalculationMethod CalculationMethod => _method;

		/// <summary>
		/// The method is picked from settings when the task is constructed. Run then overrides its
		/// MaxIterationCount and MaxError.
		/// </summary>
		private readonly IAirCalculationMethod _method =
			AirflowCalculationProperties.Default.FindCalculationMethod();

		private readonly Dictionary<Guid, double> _initialResistances = new Dictionary<Guid, double>();

		private readonly Dictionary<Guid, double> _initialQs = new Dictionary<Guid, double>();

		/// <summary>
		/// Holds one Q per finished pass for each rib id, in pass order. Run clears it at the
		/// start.
		/// </summary>
		private readonly Dictionary<Guid, List<double>> _ribQs = new Dictionary<Guid, List<double>>();

		private void SaveRibQs(Net<AiredRib, AiredNode> net)
		{
			foreach (var rib in net.Ribs.ToList())
			{
				if (!_ribQs.ContainsKey(rib.Id))
					_ribQs[rib.Id] = new List<double>();
				_ribQs[rib.Id].Add(rib.Q);
			}
		}

		/// <summary>
		/// This is only a default; Run replaces it with MaxPassesCount from the settings.
		/// </summary>
		public int GlobalIterationCount = 50;

		/// <summary>
		/// ▲Qmax, %
		/// </summary>
		public double MaxDeviation { get; set; }

		/// <summary>
		/// For each rib that has both a baseline and samples, the spread is the root mean square of
		/// the differences from the baseline Q. Example: a baseline of 10 with samples 9 and 11
		/// gives sum 2 and deviation 1. That makes the relative deviation 1.65 × 1 / 10 = 0.165 and
		/// the guaranteed Q 10 − 1.65 = 8.35.
		/// </summary>
		private void CalculateQDeviation(Net<AiredRib, AiredNode> net)
		{
			var scene = IoC.Scene;
			// The reset makes MaxDeviation report the largest relative deviation from this call
			// only.
			MaxDeviation = 0;
			foreach (var rib in net.Ribs.ToList())
			{
				if (_initialQs.ContainsKey(rib.Id) && _ribQs.ContainsKey(rib.Id))
				{
					var averageQ = _initialQs[rib.Id];
					var ribQs = _ribQs[rib.Id];
					var sum = 0D;
					var garantedQ = averageQ;
					var n = ribQs.Count;
					foreach (var ribQ in ribQs)
						sum += (ribQ - averageQ) * (ribQ - averageQ);
					var deviation = 0.0;
					// When the baseline is zero, division is avoided: any nonzero spread gives
					// 1000, and no spread gives 0. The relative deviation then equals that value.
					if (Math.Abs(averageQ) > Double.Epsilon)
						deviation = Math.Sqrt(sum / n );
					else
					{
						if (sum > 0)
							deviation = 1000;
						else
							deviation = 0;
					}

					// The guaranteed flow moves toward zero in either direction. A zero baseline
					// stays zero.
					if (averageQ > 0)
						garantedQ = averageQ - 1.65 * deviation;
					else if (averageQ < 0)
						garantedQ = averageQ + 1.65 * deviation;

					var relativeDeviation = Math.Abs(averageQ) > Double.Epsilon
						? 1.65 * deviation / Math.Abs(averageQ)
						: deviation;

					var ribEntity = scene.Rib(rib.Id);
					if(ribEntity != null)
					{
						RibProperties.SetQDeviation(ribEntity, relativeDeviation);
						RibProperties.SetGuaranteedQ(ribEntity, garantedQ);
					}

					// Ribs that are not found in the scene still count toward MaxDeviation.
					if (MaxDeviation < relativeDeviation)
					{
						MaxDeviation = relativeDeviation;
					}
				}
			}
		}

		/// <summary>
		/// Обратно расставляет расходы   
		/// </summary>
		private void SaveInitialQs()
		{
			// Restores the baseline flows on scene ribs by id, so the scene shows the unperturbed
			// solution rather than the last random pass.
			var scene = IoC.Scene;
			foreach (var pair in _initialQs)
			{
				var rib = scene.Rib(pair.Key);
				if (rib != null)
					rib.Q = pair.Value;
			}
		}

		/// <summary>
		/// This runs before each randomized solve, so every pass starts with all flows at zero.
		/// </summary>
		private void SetQsToZero(Net<AiredRib, AiredNode> net)
		{
			foreach (var rib in net.Ribs.ToList())
				rib.Q = 0;
		}

		/// <summary>
		/// Вычисляет отклонения для всех ветвей. Если ветвей 100, то ставит проценты для 100 ветвей.
		/// </summary>
		public void Run(Action<bool> afterAction = null)
		{
			_random = new Random(Environment.TickCount);
			var net = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>();
			// If the net is disconnected, the user can cancel. afterAction then receives false and
			// no calculation runs.
			if (!net.IsFullyConnected())
			{
				var question =
					IoC.LanguageIsEnglish ?
						"The current net of airways is not fully connected, which may result in miscalculation of certain airflow deviations. Do you want to proceed and use the schema as it is?"
						: "Построенная сеть выработок получилась несвязной, что может привести к тому, что отклонения расходов воздуха определятся правильно не на всех выработках. Продолжить?";
				if (IoC.MessageBox.ShowAskMessage(question) != System.Windows.MessageBoxResult.Yes)
				{
					afterAction?.Invoke(false);
					return;
				}
			}

			_ribQs.Clear();
			// The iteration limit from settings is replaced with Int32.MaxValue for these solves.
			// The error tolerance still comes from settings.
			_method.MaxIterationCount = Int32.MaxValue;
			GlobalIterationCount = QDeviationCalculationProperties.Default.MaxPassesCount;
			_method.MaxError = AirflowCalculationProperties.Default.MaxError;

			DoActionOnCalculationThread(() =>
			{
				var success = _method.Calculate(net);
				// Baselines are saved even if the first solve fails. In that case success is false
				// and the loop body never runs.
				SaveRibInitialRibParams(net);
				// GlobalIterationIndex is a public property holding the current pass number. After
				// a full run it ends at GlobalIterationCount + 1.
				for (GlobalIterationIndex = 1; GlobalIterationIndex <= GlobalIterationCount && success; ++GlobalIterationIndex)
				{
					SetRandomRibResistances(net);
					SetQsToZero(net);
					success = _method.Calculate(net);
					SaveRibQs(net);
				}

				// Deviations and scene updates happen only inside this UI-thread callback. If
				// afterAction is null, the samples are collected but nothing is written to the
				// scene.
				if (afterAction != null)
					DoActionOnUiThread(() =>
					{
						if (success)
						{
							CalculateQDeviation(net);
							SaveInitialQs();
						}

						afterAction(success);
					});
			});
		}
	}
}
