/*
 * Runs an air-control calculation for every combination of ventilation modes over the mine
 * sections that contain controlled automatic vent doors, and records each successful result.
 * Calculate validates the inputs first. On the calculation thread it then saves every section's
 * vent-mode settings, makes only the controlled sections use their own mode, enumerates the
 * combinations, and restores the saved settings. For each combination it stores the section modes
 * and minimum flows, the flows of controlled fans, and the section with the lowest summed door
 * resistance. The outcome is then reported on the UI thread.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Combination of vent modes to be used
	/// </summary>
	class VentModeQCalculationTask : TaskBase
	{
		#region Task execution
		private List<IRibItem> MineSectionAutomaticDoors(MineSection section)
		{
			return MineSectionProps.RibItemComponents(section).Where
				(c => c.TypeId == AutomaticVentDoor.IdValue && RibItemProps.IsUnderControl(c.RibItem)).Select(c => c.RibItem).ToList();
		}


		/// <summary>
		/// afterAction receives true only when validation passed and no combination failed; it is
		/// still invoked with false when validation fails.
		/// </summary>
		public void Calculate(Action<bool> afterAction = null)
		{
			bool everythingIsOk = true;
			List<MineSection> controlledSections = IoC.MineSections.Sections.Where(s => MineSectionAutomaticDoors(s).Any()).OrderBy(s => s.DisplayName).ToList();
			if (controlledSections.Count == 0)
			{
				ErrorMessage = IoC.LanguageIsEnglish ? "No mine sections with automatic vent doors" : "Ни одного участка рудника с АВД на схеме";
				everythingIsOk = false;
			}

			// Each failed check overwrites ErrorMessage, so only the message from the last failed
			// check remains.
			MineSection withoutRibs = controlledSections.FirstOrDefault(s => s.Ribs().Count == 0);
			if (withoutRibs != null)
			{
				ErrorMessage = IoC.LanguageIsEnglish ? $"The '{withoutRibs.DisplayName}' section has no attached airways" : $"Участок с АВД '{withoutRibs.DisplayName}' не связан с выработками на схеме";
				everythingIsOk = false;
			}

			List<VentMode> ventModes = AirService.Default.VentModes.OrderBy(m => m.Name).ToList();
			if (ventModes.Count == 0)
			{
				ErrorMessage = IoC.LanguageIsEnglish ? "No ventilation modes specified" : "Нет ни одного режима проветривания";
				everythingIsOk = false;
			}

			// The fan list is gathered once here and reused for every combination.
			var controlledFans = IoC.Scene.RibItems().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) && RibItemProps.IsUnderControl(i)).ToList();
			DoActionOnCalculationThread(() =>
			{
				if (everythingIsOk)
				{
					SaveCurrentVentModes();
					ConfigureVentModeInheritance(controlledSections);

					// Results from an earlier run are discarded, so Combinations holds only this
					// run's results.
					_combinationInfos.Clear();

					EnumerateVentModeCombinations(ventModes, controlledSections, () =>
					{
						// After one combination fails, later combinations are still applied to the
						// sections but no longer calculated or recorded.
						if (!everythingIsOk)
							return;

						VentModeCombinationInfo info = new VentModeCombinationInfo();
						AirControlTask task = new AirControlTask()
						{
							MinQSource = MinQSources.MineSections,
							SeparateCalculationThread = false,
							SilentModeIsOn = true
						};

						task.Run(success =>
						{
							if (success)
							{
								foreach (var section in controlledSections)
								{
									info.AddSectionVentMode(section, MineSectionProps.VentMode(section), MineSectionProps.MinQ(section));
								}
								foreach (var fan in controlledFans)
								{
									info.AddFanQ(fan, fan.Rib.Q);
								}
								info.DifficultToVentilateSection = DetectDifficultToVentilateSection(controlledSections);
								_combinationInfos.Add(info);
							}
							else
							{
								ErrorMessage = task.ErrorMessage ?? (IoC.LanguageIsEnglish ? "Cannot satisfy air requirements" : "Не удалось удовлетворить мин. расходы");
								everythingIsOk = false;
							}
						});
					});

					// Runs after the whole enumeration, including when a combination failed, so
					// section settings return to their saved values.
					RestoreOldVentModes();
				}

				DoActionOnUiThread(() =>
				{
					afterAction?.Invoke(everythingIsOk);
				});
			});
		}
		#endregion


		#region Detecting difficult to ventilate section
		/// <summary>
		/// Picks the section whose automatic doors have the smallest summed resistance. For
		/// example, sums of 3, 1.5 and 2 select the section with 1.5. On a tie the earlier section
		/// wins, and an empty list gives null.
		/// </summary>
		private MineSection DetectDifficultToVentilateSection(List<MineSection> sections)
		{
			double maxBulkheadR = double.MaxValue;
			MineSection result = null;

			foreach (var section in sections)
			{
				double bulkheadR = 0;

				var bulkheads = MineSectionAutomaticDoors(section);
				bulkheadR = bulkheads.Sum(d => BulkheadProperties.CalculateBulkheadR(d));

				if (maxBulkheadR > bulkheadR)
				{
					maxBulkheadR = bulkheadR;
					result = section;
				}
			}

			return result;
		}
		#endregion


		#region Recursive enumeration
		public int IterationCount { get; private set; } = 0;
		public int CurrentIteration { get; private set; } = 0;

		private void EnumerateVentModeCombinations(List<VentMode> ventModes, List<MineSection> sections, Action iterationAction)
		{
			// Each combination is a number in base ventModes.Count with one digit per section; for
			// example, 3 modes and 2 sections give 9 iterations.
			IterationCount = (int)Math.Pow(ventModes.Count, sections.Count);
			CurrentIteration = 0;

			while (CurrentIteration < IterationCount)
			{
				for (int i = 0; i < sections.Count; i++)
				{
					var section = sections[i];

					// vent mode by index {i}
					int indexOfVentMode = (int)(CurrentIteration / Math.Pow(ventModes.Count, sections.Count - i - 1)) % ventModes.Count;
					var ventMode = ventModes[indexOfVentMode];

					// The mode id is set on this thread, while each section's recalculation is
					// dispatched to the UI thread before the iteration action runs.
					MineSectionProps.SetVentModeId(section, ventMode.Id);
					DoActionOnUiThread(() =>
					{
						MineSectionCalculation sectionCalculation = new MineSectionCalculation();
						sectionCalculation.Calculate(section, false);
					});
				}

				iterationAction();

				CurrentIteration++;
			}
		}
		#endregion


		#region Preparation for calculation
		/// <summary>
		/// Every section is first set to inherit its vent mode, then the controlled sections are
		/// switched back, so only they use the mode assigned per combination.
		/// </summary>
		private void ConfigureVentModeInheritance(List<MineSection> controlledSections)
		{
			foreach (var section in IoC.MineSections.Sections)
			{
				MineSectionProps.SetVentModeIsInherited(section, true);
			}

			foreach (var section in controlledSections)
			{
				MineSectionProps.SetVentModeIsInherited(section, false);
			}
		}

		/// <summary>
		/// Holds each section with its inherited flag and mode id as they were before enumeration,
		/// for RestoreOldVentModes to put back.
		/// </summary>
		private List<Tuple<MineSection, bool, Guid?>> _oldVentModes = new List<Tuple<MineSection, bool, Guid?>>();

		private void SaveCurrentVentModes()
		{
			_oldVentModes.Clear();

			foreach (var section in IoC.MineSections.Sections)
			{
				_oldVentModes.Add(Tuple.Create(section, MineSectionProps.VentModeIsInherited(section), MineSectionProps.VentModeId(section)));
			}
		}

		private void RestoreOldVentModes()
		{
			foreach (var tuple in _oldVentModes)
			{
				var section = tuple.Item1;
				bool isInherited = tuple.Item2;
				var ventModeId = tuple.Item3;

				MineSectionProps.SetVentModeIsInherited(section, isInherited);
				MineSectionProps.SetVentModeId(section, ventModeId);
			}
		}
		#endregion


		#region Results
		public string ErrorMessage { get; private set; } = null;

		private List<VentModeCombinationInfo> _combinationInfos = new List<VentModeCombinationInfo>();
		/// <summary>
		/// Exposes the live list, which is cleared at the start of each run that passes validation.
		/// </summary>
		public IList<VentModeCombinationInfo> Combinations => _combinationInfos;
		#endregion
	}
}
