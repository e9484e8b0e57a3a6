/*
 * Works out the initial explosion pressure stored on an explosive item by walking the rib network
 * outward from the item's rib. A hand-set item just copies its entered pressure. Otherwise Run
 * resets the stored value to 0, prepares the shared ExplosionDistributionTask and starts a
 * depth-first walk in Calculate. CalculateExplosionByPath evaluates each path the walk grows. It
 * raises the stored value to the largest pressure seen and tells the walk when a branch may stop.
 */
using System;
using System.Collections.Generic;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.AirflowProperties;

namespace BRASAREX.EmergencyPlan
{
	internal class ExplosionPressureCalculationTask
	{
		private readonly IRibItem _explosionLocation;

		private ExplosionDistributionTask ExplosionDistributionTask { get; } = new ExplosionDistributionTask();

		public ExplosionPressureCalculationTask(IRibItem explosionLocation)
		{
			_explosionLocation = explosionLocation ?? throw new ArgumentNullException(nameof(explosionLocation));
		}

		public void Run()
		{
			IRib explosionRib = _explosionLocation.Rib;
			if (explosionRib == null)
			{
				throw new ArgumentNullException("explosionRib");
			}

			if (RibItemProperties.ExplosionSetupType(_explosionLocation) == ExplosionSetupTypes.ByHand)
			{
				double calculatedExplosionInitialPressure = RibItemProperties.ExplosionInitialPressure(_explosionLocation);
				RibItemProperties.SetCalculatedExplosionInitialPressure(_explosionLocation, calculatedExplosionInitialPressure);
				return;
			}

			// Требуется повторно вычислить значение, т.к. сохраненное во взрывчатой смеси значение могло быть некорректным
			RibItemProperties.SetCalculatedExplosionInitialPressure(_explosionLocation, 0);
			// Every path evaluation shares the distribution task, so its direction flag, wave
			// source and explosion location are reset before the walk.
			ExplosionDistributionTask.SetRibsTrackStartWithFromNode(false);
			ErPlan.ExplosionWaveSourceRibSegment = null;
			ExplosionDistributionTask.SetExplosionLocation(explosionRib, _explosionLocation.CalculateLocationOnRib());

			Calculate(new List<IRib>(), explosionRib, null, false, true);
		}

		private void Calculate(List<IRib> passedRibs, IRib rib, IRibEndNode lastRibEndNode,
			bool startWithFromNode = false, bool isExplosionRib = false)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			// passedRibs holds only the current path, because ribs are popped on the way back. A
			// rib may therefore appear on several branches, but a branch that loops back onto its
			// own path ends there.
			if (passedRibs.Contains(rib))
			{
				return;
			}
			passedRibs.Add(rib);
			// The walk leaves by the node it did not enter through. For example, a rib entered at
			// its FromNode continues from its ToNode. For the explosion rib this value is unused.
			IRibEndNode endNode = lastRibEndNode == rib.FromNode ? rib.ToNode : rib.FromNode;
			// The branch ends here when the path already reaches far enough, strongly enough, or
			// onto a rib with no nodes. The rib is popped before returning.
			if (CalculateExplosionByPath(_explosionLocation, passedRibs, startWithFromNode))
			{
				passedRibs.RemoveAt(passedRibs.Count - 1);
				return;
			}
			// Ribs beyond the explosion rib's FromNode are walked with startWithFromNode false,
			// and those beyond its ToNode with true. Each later rib inherits its branch's flag.
			if (isExplosionRib)
			{
				IRibEndNode fromNode = rib.FromNode;
				IRibEndNode toNode = rib.ToNode;
				if (fromNode != null && fromNode.AdjacentRibs.Count > 0)
				{
					foreach (IRib adjacentRib in fromNode.AdjacentRibs)
					{
						if (adjacentRib.Id != rib.Id)
						{
							Calculate(passedRibs, adjacentRib, fromNode, false, false);
						}
					}
				}
				if (toNode != null && toNode.AdjacentRibs.Count > 0)
				{
					foreach (IRib adjacentRib in toNode.AdjacentRibs)
					{
						if (adjacentRib.Id != rib.Id)
						{
							Calculate(passedRibs, adjacentRib, toNode, true, false);
						}
					}
				}
			}
			else if (endNode != null && endNode.AdjacentRibs.Count > 0)
			{
				foreach (IRib adjacentRib in endNode.AdjacentRibs)
				{
					if (adjacentRib.Id != rib.Id)
					{
						Calculate(passedRibs, adjacentRib, endNode, startWithFromNode);
					}
				}
			}
			passedRibs.RemoveAt(passedRibs.Count - 1);
		}

		private double CalculateExplosionPressure([NotNull] ExplosionDistributionParams explosionDistributionParams)
		{
			// For the standard energy setup, the entered pressure is used unchanged, although the
			// calculated params are still fetched.
			bool notAffectedByDistribution = explosionDistributionParams.ExplosionSetupType is StandartAlgorithmExplosionEnergySetupType;
			CalculateExplosionParams calculateExplosionParams = ExplosionDistributionTask.GetCalculatedExplosionParams(explosionDistributionParams);
			double pressure = notAffectedByDistribution ? explosionDistributionParams.ExplosionInitialPressure : ExplosionDistributionTask.CalculateExplosionPressure(calculateExplosionParams);
			// Keeps the maximum over all evaluated paths. It never drops below the 0 that Run
			// writes.
			double maxPressure = Math.Max(RibItemProperties.CalculatedExplosionInitialPressure(_explosionLocation), pressure);
			RibItemProperties.SetCalculatedExplosionInitialPressure(_explosionLocation, maxPressure);
			return pressure;
		}

		private bool CalculateExplosionByPath(IRibItem explosionLocation, List<IRib> ribsPath, bool startWithFromNode = false)
		{
			ExplosionDistributionParams explosionDistributionParams = new ExplosionDistributionParams
			{
				ExplosionPath = ribsPath.ToArray(),
				ExplodedRibOffset = ErPlan.ExplosionRibOffset,
				ExplosiveMixtureType = RibItemProperties.ExplosiveMixtureType(explosionLocation),
				ExplosivesMass = RibItemProperties.ExplosivesMass(explosionLocation),
				HeatOfCombustion = RibItemProperties.HeatOfCombustion(explosionLocation),
				CombustibleMixtureAirDistance = RibItemProperties.CombustibleMixtureAirDistance(explosionLocation),
				ExplosionInitialPressure = RibItemProperties.ExplosionInitialPressure(explosionLocation),
				ExplosionSetupType = RibItemProperties.CalculatorAlgorithmExplosionSetupType(explosionLocation)
			};
			IRib lastRib = ribsPath[ribsPath.Count - 1];
			IRibEndNode toNode = lastRib.ToNode;
			IRibEndNode fromNode = lastRib.FromNode;
			if (toNode == null && fromNode == null)
			{
				return true;
			}
			// The flag must be set before distance and track length are computed.
			ExplosionDistributionTask.SetRibsTrackStartWithFromNode(startWithFromNode);
			double combustibleMixtureAirDistance = ExplosionDistributionTask.CalculateCombustibleMixtureAirDistance(explosionDistributionParams);
			double ribsTrackLength = ExplosionDistributionTask.CalculateRibsTrackLength(ribsPath.ToArray(), ErPlan.ExplosionRibOffset);
			double pressure = CalculateExplosionPressure(explosionDistributionParams);
			// Stops the branch when the track length reaches the combustible mixture distance or
			// the pressure is 1.6 or more. For example, a pressure of 1.2 on a shorter track lets
			// the walk continue.
			return ribsTrackLength >= combustibleMixtureAirDistance || !(pressure.CompareTo(1.6) < 0);
		}
	}
}
