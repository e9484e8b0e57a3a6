/*
 * Two background tasks run fire analyses on the mine ventilation network and can roll back what
 * they change. FireResistanceAnalysisTask first saves every rib's air overturning delta P and sets
 * it to zero on the UI thread. On the calculation thread it then recalculates airflow and picks
 * out the qualifying ribs. For each of those ribs it adds a temporary sealed bulkhead,
 * recalculates, stores the bulkhead's pressure difference on the rib and removes the bulkhead.
 * FireAirflowStabilityTask saves each rib's guaranteed Q and its end-node air temperatures, then
 * chains two airflow calculations with changed settings in AirflowCalculationProperties.Default,
 * and restores those settings afterwards. Scene work is passed to the UI thread and calculation
 * work to the calculation thread.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Core;
using BRASAREX;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// For each qualifying rib, measures the pressure drop across a temporary sealed bulkhead and
	/// stores it as that rib's air overturning delta P; RestoreDeltaPressures puts the earlier
	/// values back.
	/// </summary>
	public class FireResistanceAnalysisTask : TaskBase
	{
		/// <summary>
		/// Lower bound on |rib.Q|: Q = -0.05 is skipped, while Q = -0.1 qualifies because
		/// Math.Abs(...).CompareTo(MinQ) &gt;= 0.
		/// </summary>
		private const double MinQ = 0.1;
		private const int SealBulkheadCode = 8;

		/// <summary>
		/// Delta P per rib Id, captured by SaveDeltaPressures; it is cleared and refilled on each
		/// Run.
		/// </summary>
		private readonly Dictionary<Guid, double> _previousRibDeltaP = new Dictionary<Guid, double>();

		/// <summary>
		/// The last bulkhead added, kept so RestoreDeltaPressures can detach it if it is still
		/// attached.
		/// </summary>
		private IRibItem _currentBulkhead;

		/// <summary>
		/// PassedRibsCount is incremented before a rib is processed, so it includes the rib in
		/// progress; neither counter changes when no rib qualifies.
		/// </summary>
		public int PassedRibsCount { get; private set; }

		public int AllRibsCount { get; private set; }

		/// <summary>
		/// Message of the exception caught in CalculateAirOverturnings; a later successful run does
		/// not clear it.
		/// </summary>
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Clearing the selection and snapshotting and zeroing delta P are queued on the UI thread
		/// before the calculation. afterAction receives false only when CalculateAirOverturnings
		/// caught an exception.
		/// </summary>
		public void Run(Action<bool> afterAction = null)
		{
			DoActionOnUiThread(() =>
			{
				IoC.Scene.ClearSelection();
				SaveDeltaPressures();
			});

			DoActionOnCalculationThread(() =>
			                            {
				                            bool success = CalculateAirOverturnings();

				                            DoActionOnUiThread(() =>
				                                               {
					                                               afterAction?.Invoke(success);
				                                               });
			                            });
		}

		/// <summary>
		/// Recalculates to find the candidate ribs, processes them one by one, then recalculates
		/// once more with the bulkheads removed. Any exception, including ArgumentNullException for
		/// a null rib, turns into a false result with ErrorMessage set.
		/// </summary>
		private bool CalculateAirOverturnings()
		{
			bool success = true;

			try
			{
				var dangerousOverturningRibs = PrepareAirflowCalculation();

				if (dangerousOverturningRibs == null ||
				    dangerousOverturningRibs.Count <= 0)
				{
					return true; //выработки для расчетов не найдены
				}

				AllRibsCount = dangerousOverturningRibs.Count;
				PassedRibsCount = 0;

				// Ribs are handled one after another because each one adds a bulkhead and
				// recalculates the whole network; that bulkhead is removed in its own callback.
				foreach (var rib in dangerousOverturningRibs)
				{
					PassedRibsCount++;
					CalculateRibAirOverturning(rib);
				}

				// Final pass so the flows match the network with the temporary bulkheads gone.
				var calculationTask = new AirflowCalculationTask
				{
					SeparateCalculationThread = false,
					SilentModeIsOn = true
				};

				calculationTask.Run();
			}
			catch (Exception ex)
			{
				success = false;

				ErrorMessage = ex.Message;
			}

			return success;
		}

		/// <summary>
		/// Recalculates airflow so rib.Q is current, then collects candidates inside the completion
		/// callback on the UI thread. The method returns whatever list the local variable holds
		/// once Run returns.
		/// </summary>
		private static List<IRib> PrepareAirflowCalculation()
		{
			var ribs = new List<IRib>();

			var calculationTask = new AirflowCalculationTask
			{
				SeparateCalculationThread = false,
				SilentModeIsOn = true
			};

			calculationTask.Run(result =>
			                    {
				                    DoActionOnUiThread(() =>
				                                       {
					                                       ribs = DangerousOverturningRibs();
				                                       });
			                    });

			return ribs;
		}

		/// <summary>
		/// Bulkhead insertion happens on the UI thread. The pressure difference is read in the
		/// recalculation callback, written to the rib, and only then is the bulkhead removed, so it
		/// does not seal the airway for the next rib.
		/// </summary>
		private void CalculateRibAirOverturning(IRib rib)
		{
			if (rib == null)
				throw new ArgumentNullException(nameof(rib));

			IRibItem bulkhead = null;
			DoActionOnUiThread(() =>
			                   {
				                   bulkhead = AddSealBulkhead(rib);
			                   });

			var calculationTask = new AirflowCalculationTask
			{
				SeparateCalculationThread = false,
				SilentModeIsOn = true
			};

			calculationTask.Run(result =>
			                    {
				                    DoActionOnUiThread(() =>
				                                       {
					                                       // With no bulkhead, the rib keeps its current value,
					                                       // which is zero after SaveDeltaPressures.
					                                       if (bulkhead == null)
						                                       return;

					                                       var deltaP = BulkheadProperties.TgdBulkheadAirPDelta(bulkhead);
					                                       BRASAREX.AirflowProperties.RibProperties.SetAirOverturningDeltaP(rib, deltaP);
					                                       RemoveSealBulkhead(bulkhead);
				                                       });
			                    });
		}

		/// <summary>
		/// Attaches the bulkhead to the rib's first segment, so a rib with no segments throws. It
		/// is given item code SealBulkheadCode and a user-defined resistance of 5098.48, and is
		/// recorded in _currentBulkhead.
		/// </summary>
		private IRibItem AddSealBulkhead(IRib rib)
		{
			if (rib == null)
				throw new ArgumentNullException(nameof(rib));

			var bulkhead = new RibItem
			{
				ItemCode = SealBulkheadCode //  запечатанная перемычка
			};

			rib.Segments[0].AddItem(bulkhead);

			bulkhead.RefreshTemplate();

			BulkheadProperties.SetRCalculationType(bulkhead, AirRCalculationTypes.UserDefined);
			BulkheadProperties.SetBulkheadUserDefinedR(bulkhead, 5098.48);

			_currentBulkhead = bulkhead;
			
			return bulkhead;
		}

		/// <summary>
		/// Returns false and does nothing when the bulkhead is null or has no segment. Otherwise it
		/// detaches the bulkhead and re-renders its rib.
		/// </summary>
		private bool RemoveSealBulkhead(IRibItem bulkhead)
		{
			if (bulkhead?.RibSegment == null)
				return false;
			bulkhead.RibSegment.RemoveItem(bulkhead);
			
			bulkhead.Rib.Render(false);

			return true;
		}

		/// <summary>
		/// Example: Q = 2.3 with a dangerous segment is included, Q = 0.05 is not, and the result
		/// is empty when the scene has no ribs.
		/// </summary>
		public static List<IRib> DangerousOverturningRibs()
		{
			var resultRibs = new List<IRib>();

			foreach (var rib in IoC.Scene.Ribs())
			{
				if (Math.Abs(rib.Q).CompareTo(MinQ) >= 0 &&
				    rib.Segments.Any(DangerousOverturningRibTemplate.RibSegmentIsDangerousOverturning))
				{
					resultRibs.Add(rib);
				}
			}

			return resultRibs;
		}

		/// <summary>
		/// Zeroing every rib means ribs that are not recalculated end with 0. Dictionary.Add throws
		/// ArgumentException if two ribs share an Id.
		/// </summary>
		private  void SaveDeltaPressures()
		{
			_previousRibDeltaP.Clear();
			foreach (var rib in IoC.Scene.Ribs())
			{
				var deltaP = BRASAREX.AirflowProperties.RibProperties.AirOverturningDeltaP(rib);
				_previousRibDeltaP.Add(rib.Id, deltaP);
				BRASAREX.AirflowProperties.RibProperties.SetAirOverturningDeltaP(rib, 0.0);
			}
		}

		/// <summary>
		/// Ribs missing from the snapshot, such as ribs added after Run, are set to 0.0.
		/// </summary>
		public void RestoreDeltaPressures()
		{
			RemoveSealBulkhead(_currentBulkhead);

			foreach (var rib in IoC.Scene.Ribs())
			{
				double value = _previousRibDeltaP.ContainsKey(rib.Id)
					? _previousRibDeltaP[rib.Id]
					: 0.0;
				BRASAREX.AirflowProperties.RibProperties.SetAirOverturningDeltaP(rib, value);
			}
		}
	}

	/// <summary>
	/// Runs two chained airflow calculations with air weights forced on. The second one also has
	/// FireCalculationByAirflowAlgorithm set. Pressures, directions and display are refreshed after
	/// each pass.
	/// </summary>
	public class FireAirflowStabilityTask : TaskBase
	{
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// success becomes false only when an exception is caught while the calculations are
		/// started; a false calculation result does not change it.
		/// </summary>
		public void Run(Action<bool> afterAction = null)
		{
			DoActionOnUiThread(() =>
			                   {
				                   IoC.Scene.ClearSelection();
				                   SaveSomeRibsState();
			                   });

			DoActionOnCalculationThread(() =>
			                            {
				                            bool success = CalculateAirflowStability();

				                            DoActionOnUiThread(() =>
				                                               {
					                                               afterAction?.Invoke(success);
				                                               });
			                            });
		}

		private bool CalculateAirflowStability()
		{
			bool success = true;

			try
			{
				var properties = AirflowCalculationProperties.Default;
				// The original CalculateAirWeights must be saved before it is overwritten so
				// RestoreSettings can put it back.
				_calculateAirWeights = properties.CalculateAirWeights;
				properties.CalculateAirWeights = true;

				var calculationTask = new AirflowCalculationTask
				{
					SeparateCalculationThread = false,
					SilentModeIsOn = true
				};

				// If the first pass fails, settings are restored on the UI thread and the second
				// pass is skipped.
				calculationTask.Run(result =>
				                    {
					                    if (!result)
					                    {
						                    DoActionOnUiThread(RestoreSettings);
						                    return;
					                    }

					                    ExecuteAdditionalCalculations();
					                    // Set only between the two passes; RestoreSettings clears
					                    // it after the second pass or on failure.
					                    properties.FireCalculationByAirflowAlgorithm = true;

					                    var secondCalculationTask = new AirflowCalculationTask
					                    {
						                    SeparateCalculationThread = false,
						                    SilentModeIsOn = true
					                    };

					                    secondCalculationTask.Run(secondResult =>
					                                              {
						                                              if (!secondResult)
						                                              {
							                                              DoActionOnUiThread(RestoreSettings);
							                                              return;
						                                              }

						                                              ExecuteAdditionalCalculations();
						                                              IoC.Shell?.RaiseShellEvent(RibbonAccidentTabVM.ClearSmokeFromSchemeEventId);
						                                              DoActionOnUiThread(RestoreSettings);
					                                              });
				                    });

			}
			catch (Exception ex)
			{
				success = false;

				ErrorMessage = ex.Message;
			}

			return success;
		}

		/// <summary>
		/// UseAirWeights is the inverse of CalculateAirWeights, which this task has set to true, so
		/// here it is false. Setting rib directions by flow runs only when
		/// SetDirectionRibsOnExpenses is on.
		/// </summary>
		private void ExecuteAdditionalCalculations()
		{
			var calculatePressureTask = new CalculateRibEndNodeModelPressuresTask<AiredRib, AiredNode>
			{
				UseAirWeights = !AirflowCalculationProperties.Default.CalculateAirWeights
			};

			calculatePressureTask.Run();

			if (AirflowCalculationProperties.Default.SetDirectionRibsOnExpenses)
			{
				var setRibDirectionTask = new SetRibDirectionsTask();
				setRibDirectionTask.Run();
			}

			DoActionOnUiThread(() =>
			                   {
				                   DisplayRibQColorMode();
				                   IoC.Scene.Refresh();
				                   UIHelpers.UpdateUI();
			                   });
		}

		/// <summary>
		/// Enables the Q colour mode and gradient panel only if automatic inclusion is on, the
		/// current panel is not MineSectionLeftPanelId, the active rib mode is not in
		/// _ribsModesList, and there is no current milestone. The first check already returned when
		/// automatic inclusion is off, so the third test reduces to CurrentMilestone != null.
		/// </summary>
		private void DisplayRibQColorMode()
		{
			if (!IndicatorOptions.Default.AutomaticInclusionCalculations ||
			    IoC.Shell.PanelContainer.CurrentPanelId == MineSectionLeftPanelId)
				return; //автоматическое включение расчетов выключено или текущая панель назодится в режиме "План"

			var ribsModeId = IoC.Scene.GetEnabledDisplayModeByExclusiveToken(RibExclusiveTokenId);
			if (_ribsModesList.Contains(ribsModeId))
				return;

			if (IndicatorOptions.Default.AutomaticInclusionCalculations &&
			    IoC.Scene.CurrentMilestone != null)
				return; //автоматическое включение расчетов включено и вид отображения выработок не как в плане

			IoC.Scene.EnableDisplayMode(DisplayRibQColorModeId);
			IoC.MessageMediator.Send(new BRASAREX.WelmeRen.Common.MessageService.ShowGradientPanelMessage(AirQGradientPanelId));
		}

		private readonly Guid MineSectionLeftPanelId = new Guid("fc47fe87-563c-4fcf-909f-9ac9e51f4096");

		/// <summary>
		/// Rib display modes that are left unchanged when one of them is already active.
		/// </summary>
		private readonly List<Guid> _ribsModesList = new List<Guid>()
		{
			new Guid("2fbde939-c6ce-4cb2-930f-6d6bded8dcda"), // Обычный?
			new Guid("4fd51585-4246-46d0-9976-d7f23d1da901"), // Расходы
			new Guid("9bc07847-4086-46f3-a181-1a464b4b02d7"), // Продолжительность движения
			new Guid("2b9c9264-d9e1-4b16-8b27-832f0e7c6874"), // Температура воздуха
			new Guid("bf111da6-ce78-40db-a8c1-12bea2c6de8a"), // Депрессия воздуха
			new Guid("6ccaec3a-9809-4392-8e0f-b0c08b9c181b"), // Температура продуктов горения
			new Guid("63605a64-b646-41ba-afde-bbe0d782f5a3"), // Температура тления слоя угля
		};

		private static readonly Guid DisplayRibQColorModeId = new Guid("a6820b1b-ecaf-4e32-879a-59d01300dc96");
		public static readonly Guid RibExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");
		public static readonly Guid AirQGradientPanelId = new Guid("fea4cc6b-82d9-4e6a-baf2-9df432834976");

		//сохранение данных выработок для того, чтобы их можно было вернуть при нажатии на кнопку отмены
		private static readonly IList<(IRib, double)> GuaranteeRibQs = new List<(IRib rib, double guaranteedQ)>();
		/// <summary>
		/// Both lists are static, so all instances share them. SaveSomeRibsState only appends and
		/// the restore replays entries in order, so for a rib listed twice the last entry wins.
		/// </summary>
		private static readonly IList<(IRib, double, double)> RibNodesTemperatures = new List<(IRib rib, double fromNodeAirT, double toNodeAirT)>();

		private static void SaveSomeRibsState()
		{
			foreach (var rib in IoC.Scene.Ribs())
			{
				var q = BRASAREX.AirflowProperties.RibProperties.GuaranteedQ(rib);
				GuaranteeRibQs.Add((rib, q));

				var fromNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(rib.FromNode);
				var toNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(rib.ToNode);
				RibNodesTemperatures.Add((rib, fromNodeT, toNodeT));
			}
		}

		/// <summary>
		/// Node temperatures are written only when they differ from the saved value. A node shared
		/// by several ribs ends with the last entry written for it.
		/// </summary>
		private static void RestoreSomeRibsState()
		{
			foreach (var (rib, q) in GuaranteeRibQs)
			{
				BRASAREX.AirflowProperties.RibProperties.SetGuaranteedQ(rib, q);
			}

			foreach (var (rib, fromNodeT, toNodeT) in RibNodesTemperatures)
			{
				var fromNode = rib.FromNode;
				var toNode = rib.ToNode;

				var oldFromNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(fromNode);
				var oldToNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(toNode);

				if (oldFromNodeT.CompareTo(fromNodeT) != 0)
					BRASAREX.AirflowProperties.RibEndNodeProperties.SetAirT(fromNode, fromNodeT);

				if (oldToNodeT.CompareTo(toNodeT) != 0)
					BRASAREX.AirflowProperties.RibEndNodeProperties.SetAirT(toNode, toNodeT);
			}
		}

		/// <summary>
		/// CalculateAirWeights as it was before CalculateAirflowStability changed it.
		/// </summary>
		private bool _calculateAirWeights;

		private void RestoreSettings()
		{
			var properties = AirflowCalculationProperties.Default;
			properties.FireCalculationByAirflowAlgorithm = false;
			properties.CalculateAirWeights = _calculateAirWeights;
		}

		/// <summary>
		/// Order: stop the calculation, restore the settings, roll back rib state, close the
		/// iteration archive, then refresh the scene.
		/// </summary>
		public void Cancel()
		{
			CancelCalculation();
			RestoreSettings();

			RestoreSomeRibsState();
			IoC.MessageMediator.Send(new BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages.CloseIterationArchiveMessage());
			IoC.Scene.Refresh();
		}
	}
}
