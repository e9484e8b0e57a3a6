/*
 * Spreads an explosion shock wave over the scene's rib network, marking which ribs it reaches and
 * the overpressure left on each. Run splits the source rib at the explosion point into two parts,
 * attenuates the wave along each part, and seeds the ribs at the source rib's two end nodes. It
 * then advances breadth-first in rounds: each reached rib is attenuated by
 * RibEliminatesExplosionWave and passes its remaining pressure to the neighbours chosen by
 * NextExplosionWaveRibs. Direction flags and PressureSurge, stored on the ribs themselves, carry
 * state between rounds. A wave dies once its pressure falls to the boundary value or a sealed
 * bulkhead holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using BRASAREX.AirflowProperties;

namespace BRASAREX.EmergencyPlan
{
	internal class StaticExplosionWaveDistributionTask
	{
		public const double Epsilon = 0.0001;

		private List<IRib> _explosionRibs;

		private VentMode _ventMode;

		/// <summary>
		/// Scratch value for the rib being processed in the round loop, passed by ref so it
		/// receives the attenuated pressure.
		/// </summary>
		private double _pressure;

		/// <summary>
		/// Separate start and end values are needed because each half of the source rib attenuates
		/// its own copy by ref.
		/// </summary>
		private double _startFirstExplosionPressure;

		private double _endFirstExplosionPressure;

		/// <summary>
		/// Overpressure at or below this value counts as eliminated in RibEliminatesExplosionWave.
		/// </summary>
		private double _bounderyPressure = 6000d;

		/// <summary>
		/// Subtracted from the source's initial pressure, so every propagated value is an
		/// overpressure above atmosphere.
		/// </summary>
		private double _atmospherePressure = 101000d;

		public VentMode CurrentVentMode
		{
			get
			{
				return _ventMode;
			}
		}

		/// <summary>
		/// Returns the same instance so the call can be chained with Run; a null mode falls back to
		/// RibDirectionVentMode.
		/// </summary>
		public StaticExplosionWaveDistributionTask Initialize(VentMode ventMode = null)
		{
            _ventMode = ventMode ?? new RibDirectionVentMode();
			return this;
		}

		/// <summary>
		/// Requires at least one rib, and explosionRibs[0] is the one split at the source point.
		/// Every scene rib's wave flag is cleared first because NextExplosionWaveRibs treats ribs
		/// that already carry a wave differently.
		/// </summary>
		public void Run(params IRib[] explosionRibs)
		{
		    IoC.IsExplosionWaveActive = true;
			_explosionRibs = new List<IRib>(explosionRibs);
			var ribs = IoC.Scene.Ribs().ToList();
			for (int i = 0; i < ribs.Count; i++)
			{
				ribs[i].SetHasExplosionWave(false);
			}
			// reachedRibs keeps processed ribs out of the frontier; currentRibs is the round being
			// processed; followingRibs collects the next round; nextRibs holds the neighbours of a
			// single rib.
			List<IRib> reachedRibs = new List<IRib>();
			List<IRib> currentRibs = new List<IRib>();
			List<IRib> nextRibs = new List<IRib>();
			List<IRib> followingRibs = new List<IRib>();
			explosionRibs[0].SetHasExplosionWave(true);
			reachedRibs.Add(explosionRibs[0]);
			// Both directions are set so that either end of the source rib can count as a wave
			// exit.
			explosionRibs[0].ExplosionWaveFromNodeToNode = true;
			explosionRibs[0].ExplosionWaveToNodeFromNode = true;
			currentRibs.AddRange(_explosionRibs);
			int energyRelease = PositionOptions.Default.ExplosionEnergyRelease;
			_startFirstExplosionPressure = explosionRibs[0].InitialPressure(_atmospherePressure, energyRelease) - _atmospherePressure;
			_endFirstExplosionPressure = _startFirstExplosionPressure;
			IRibSegment sourceSegment = ErPlan.ExplosionWaveSourceRibSegment;
			// Without a source segment the run stops here, with only the source rib marked.
			if (sourceSegment == null || sourceSegment.Rib == null)
			{
				return;
			}
			double explosionWaveSourceRibSegmentOffset = ErPlan.ExplosionWaveSourceRibSegmentOffset;
			// middlePoint is the explosion location on the source segment at the stored offset.
			Point middlePoint = GeometryExtensions.CalculateMiddlePoint(sourceSegment.FromNode.Location, sourceSegment.ToNode.Location, explosionWaveSourceRibSegmentOffset);
			IRib startPart = (IRib)explosionRibs[0].Copy();
			// Trims the copy down to the segments up to and including the source segment. Each
			// dropped segment's items are also removed from the rib's item list, so both lists
			// stay in step. Example: with source index 1 of 4 segments, segments 3 and 2 are
			// removed.
			while (sourceSegment.Index != startPart.Segments.Count - 1)
			{
				while (startPart.Segments[startPart.Segments.Count - 1].Items.Count > 0)
				{
					int index = 0;
					startPart.Items.Remove(startPart.Segments[startPart.Segments.Count - 1].Items[index]);
					startPart.Segments[startPart.Segments.Count - 1].Items.RemoveAt(index++);
				}
				startPart.Segments.RemoveAt(startPart.Segments.Count - 1);
			}
			int startRemovedOffset = 0;
			// Drops source-segment items lying farther from its FromNode than middlePoint.
			// startRemovedOffset shifts the index back after each removal: with items 0..3 where 2
			// and 3 lie past the point, j=2 removes index 2, and j=3 removes index 2 again.
			for (int j = 0; j < sourceSegment.Items.Count; j++)
			{
				if (sourceSegment.FromNode.Location.DistanceTo(middlePoint) < sourceSegment.FromNode.Location.DistanceTo(sourceSegment.Items[j].Location))
				{
					startPart.Items.Remove(startPart.LastSegment.Items[j + startRemovedOffset]);
					startPart.LastSegment.Items.RemoveAt(j + startRemovedOffset--);
				}
			}
			// startPart now runs from the rib's FromNode to the explosion point.
			startPart.LastSegment.ToNode.Location = middlePoint;
			currentRibs.Clear();
			// If the start part does not eliminate the wave, the ribs at the source rib's FromNode
			// become the first frontier. Each gets a share of the remaining pressure through
			// PressureOnLinkingRib.
			if (!RibEliminatesExplosionWave(startPart, ref _startFirstExplosionPressure))
			{
				IEnumerable<IRib> fromNodeRibs = NextExplosionWaveRibsFromNode(explosionRibs[0]);
				foreach (IRib nextRib in fromNodeRibs)
				{
					if (!reachedRibs.Contains(nextRib) && !nextRibs.Contains(nextRib))
					{
						nextRibs.Add(nextRib);
					}
				}
				if (nextRibs.Count != 0)
				{
					foreach (IRib linkedRib in nextRibs)
					{
						linkedRib.PressureSurge = linkedRib.PressureOnLinkingRib(nextRibs, _startFirstExplosionPressure);
					}
				}
				currentRibs.Clear();
				currentRibs.AddRange(nextRibs);
				nextRibs.Clear();
			}
			// endPart mirrors startPart: removing the first sourceSegment.Index segments makes the
			// source segment come first.
			IRib endPart = (IRib)explosionRibs[0].Copy();
			int segmentsToRemove = sourceSegment.Index;
			while (segmentsToRemove != 0)
			{
				while (endPart.Segments[0].Items.Count > 0)
				{
					int index2 = 0;
					endPart.Items.Remove(endPart.Segments[0].Items[index2]);
					endPart.Segments[0].Items.RemoveAt(index2++);
				}
				endPart.Segments.RemoveAt(0);
				segmentsToRemove--;
			}
			int endRemovedOffset = 0;
			int itemIndex = 0;
			// Items closer to FromNode than middlePoint are removed, leaving endPart to run from
			// the explosion point to the rib's ToNode.
			while (itemIndex < sourceSegment.Items.Count)
			{
				if (sourceSegment.FromNode.Location.DistanceTo(middlePoint) > sourceSegment.FromNode.Location.DistanceTo(sourceSegment.Items[itemIndex].Location))
				{
					endPart.Items.Remove(endPart.FirstSegment.Items[itemIndex + endRemovedOffset]);
					endPart.FirstSegment.Items.RemoveAt(itemIndex + endRemovedOffset--);
				}
				itemIndex++;
			}
			endPart.FirstSegment.FromNode.Location = middlePoint;
			// Ribs at the ToNode are appended to the same frontier, so both ends of the source rib
			// start in the same round.
			if (!RibEliminatesExplosionWave(endPart, ref _endFirstExplosionPressure))
			{
				IEnumerable<IRib> toNodeRibs = NextExplosionWaveRibsToNode(explosionRibs[0]);
				foreach (IRib nextRib in toNodeRibs)
				{
					if (!reachedRibs.Contains(nextRib) && !nextRibs.Contains(nextRib))
					{
						nextRibs.Add(nextRib);
					}
				}
				if (nextRibs.Count != 0)
				{
					foreach (IRib linkedRib in nextRibs)
					{
						linkedRib.PressureSurge = linkedRib.PressureOnLinkingRib(nextRibs, _endFirstExplosionPressure);
					}
				}
				currentRibs.AddRange(nextRibs);
			}
			// Each pass is one round: ribs in currentRibs are attenuated, and surviving waves
			// queue their neighbours into followingRibs, which becomes the next round. Ribs
			// already in reachedRibs are not queued again. The loop ends when a round queues
			// nothing.
			while (currentRibs.Count > 0)
			{
				nextRibs.Clear();
				followingRibs.Clear();
				for (int m = 0; m < currentRibs.Count; m++)
				{
					IRib currentRib = currentRibs[m];
					// A rib without a painting position is skipped unless the option allows it; a
					// skipped rib is neither marked nor expanded.
					if (PositionOptions.Default.DistributeExplosionWaveViaUnusedRibs || currentRib.PaintingPosition() != null)
					{
						if (!reachedRibs.Contains(currentRib))
						{
							reachedRibs.Add(currentRib);
						}
						currentRib.SetHasExplosionWave(true);
						_pressure = currentRib.PressureSurge;
						if (!RibEliminatesExplosionWave(currentRib, ref _pressure))
						{
							// The rib keeps the pressure left at its far end, which
							// NextExplosionWaveRibs compares against its neighbours' surges.
							currentRib.PressureSurge = _pressure;
							foreach (IRib nextRib in NextExplosionWaveRibs(currentRib))
							{
								if (!reachedRibs.Contains(nextRib) && !nextRibs.Contains(nextRib) && !followingRibs.Contains(nextRib))
								{
									nextRibs.Add(nextRib);
								}
							}
							if (nextRibs.Count != 0)
							{
								foreach (IRib linkedRib in nextRibs)
								{
									// The pressure is split only among the neighbours found from
									// this rib, using what this rib passed on.
									linkedRib.PressureSurge = linkedRib.PressureOnLinkingRib(nextRibs, _pressure);
								}
								followingRibs.AddRange(nextRibs);
								nextRibs.Clear();
							}
						}
					}
				}
				currentRibs.Clear();
				currentRibs.AddRange(followingRibs);
			}
		}

		/// <summary>
		/// Walks the rib from FromNode through its items in list order, attenuating with
		/// FinalPressure over each stretch and applying bulkheads, then covers the last stretch to
		/// ToNode. Returns true when the wave dies, leaving pressure unchanged; otherwise it writes
		/// the remaining pressure back and returns false.
		/// </summary>
		private bool RibEliminatesExplosionWave(IRib rib, ref double pressure)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
            IList<IRibItem> items = rib.Items;
			double currentPressure = pressure;
			Point previousPoint = rib.FromNode.Location;
			// Used only when the rib has no items, where the whole real length is one stretch.
			double distance = rib.RealLength();
			if (items.Count != 0)
			{
				foreach (IRibItem ribItem in items)
				{
					distance = previousPoint.DistanceTo(ribItem.Location);
					currentPressure = rib.FinalPressure(currentPressure, distance);
					previousPoint = ribItem.Location;
					// Every item moves previousPoint, so each stretch is counted once.
					if (ribItem.Template.HasPropertyEnabled("IsBulkhead"))
					{
						// A seal or impassable bulkhead absorbs its Durability: pressure 10000
						// against durability 3000 leaves 7000. Durability at or above the pressure
						// stops the wave at once.
						if (ribItem.Template.HasPropertyEnabled("IsSeal") || ribItem.Template.HasPropertyEnabled("NotPassable"))
						{
							if (Convert.ToDouble(ribItem.Template.Value("Durability")) < currentPressure)
							{
								currentPressure -= Convert.ToDouble(ribItem.Template.Value("Durability"));
							}
							else
							{
								return true;
							}
						}
						// Doors and blockages reduce the pressure through VenPressure and never
						// stop the wave on their own.
						if (ribItem.Template.HasPropertyEnabled("IsAdjustableVentDoor") || ribItem.Template.HasPropertyEnabled("IsOpenVentDoor"))
						{
                            Convert.ToDouble(ribItem.Template.Value("Durability"));
							currentPressure = rib.VenPressure(ribItem, currentPressure);
						}
						if (ribItem.Template.HasPropertyEnabled("IsAutomaticDoor"))
						{
                            Convert.ToDouble(ribItem.Template.Value("Durability"));
							currentPressure = rib.VenPressure(ribItem, currentPressure);
						}
						if (ribItem.Template.HasPropertyEnabled("IsBlockage"))
						{
							currentPressure = rib.VenPressure(ribItem, currentPressure);
						}
						previousPoint = ribItem.Location;
					}
				}
				distance = previousPoint.DistanceTo(rib.ToNode.Location);
				currentPressure = rib.FinalPressure(currentPressure, distance);
			}
			else
			{
				currentPressure = rib.FinalPressure(pressure, distance);
			}
			// The test is strictly greater: a value exactly at the boundary eliminates the wave.
			if (currentPressure > _bounderyPressure)
			{
				pressure = currentPressure;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Picks the neighbours at whichever end the wave leaves this rib, using its direction
		/// flags, and flags each one as running away from the shared node. A neighbour already hit
		/// is returned again only if it is not flagged in the opposite direction and holds a lower
		/// surge. Flags are set during enumeration, so they change even for ribs that Run then
		/// rejects as reached.
		/// </summary>
		private IEnumerable<IRib> NextExplosionWaveRibs(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
            if (rib.ExplosionWaveToNodeFromNode)
            {
                foreach (IRib adjacentRib in from r in rib.FromNode.AdjacentRibs
                                      where r != rib
                                      select r)
                {
                    // A neighbour ending at the node is entered at its ToNode, so the wave runs
                    // ToNode to FromNode in it; a neighbour starting at the node gets the reverse.
                    // A rib with both ends at the node passes through both checks.
                    if (adjacentRib.ToNode == rib.FromNode)
                    {
                        if (!adjacentRib.HasExplosionWave())
                        {
                            adjacentRib.ExplosionWaveToNodeFromNode = true;
                            yield return adjacentRib;
                        }
                        else if (!adjacentRib.ExplosionWaveFromNodeToNode && adjacentRib.PressureSurge < rib.PressureSurge)
                        {
                            adjacentRib.ExplosionWaveToNodeFromNode = true;
                            yield return adjacentRib;
                        }
                    }
                    if (adjacentRib.FromNode != rib.FromNode)
                    {
                        continue;
                    }
                    if (!adjacentRib.HasExplosionWave())
                    {
                        adjacentRib.ExplosionWaveFromNodeToNode = true;
                        yield return adjacentRib;
                    }
                    else if (!adjacentRib.ExplosionWaveToNodeFromNode && adjacentRib.PressureSurge < rib.PressureSurge)
                    {
                        adjacentRib.ExplosionWaveFromNodeToNode = true;
                        yield return adjacentRib;
                    }
                }
            }
			// When both flags are set, both ends are searched.
			if (!rib.ExplosionWaveFromNodeToNode)
			{
				yield break;
			}
            foreach (IRib adjacentRib in from r in rib.ToNode.AdjacentRibs
                                   where r != rib
                                   select r)
            {
                if (adjacentRib.ToNode == rib.ToNode)
                {
                    if (!adjacentRib.HasExplosionWave())
                    {
                        adjacentRib.ExplosionWaveToNodeFromNode = true;
                        yield return adjacentRib;
                    }
                    else if (!adjacentRib.ExplosionWaveFromNodeToNode && adjacentRib.PressureSurge < rib.PressureSurge)
                    {
                        adjacentRib.ExplosionWaveToNodeFromNode = true;
                        yield return adjacentRib;
                    }
                }
                if (adjacentRib.FromNode != rib.ToNode)
                {
                    continue;
                }
                if (!adjacentRib.HasExplosionWave())
                {
                    adjacentRib.ExplosionWaveFromNodeToNode = true;
                    yield return adjacentRib;
                }
                else if (!adjacentRib.ExplosionWaveToNodeFromNode && adjacentRib.PressureSurge < rib.PressureSurge)
                {
                    adjacentRib.ExplosionWaveFromNodeToNode = true;
                    yield return adjacentRib;
                }
            }
		}

		/// <summary>
		/// Unlike NextExplosionWaveRibs, returns every other rib at the source's FromNode, whether
		/// or not it already has a wave. Each one's direction is reset and then pointed away from
		/// that node, lazily as Run's foreach enumerates.
		/// </summary>
		private IEnumerable<IRib> NextExplosionWaveRibsFromNode(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			foreach (IRib adjacentRib in from r in rib.FromNode.AdjacentRibs
			where r != rib
			select r)
			{
				adjacentRib.ResetExplosionWaveDirection();
				if (adjacentRib.ToNode == rib.FromNode)
				{
					adjacentRib.ExplosionWaveToNodeFromNode = true;
				}
				else
				{
					adjacentRib.ExplosionWaveFromNodeToNode = true;
				}
				yield return adjacentRib;
			}
		}

		/// <summary>
		/// Same as NextExplosionWaveRibsFromNode, applied at the ToNode end for the endPart side.
		/// </summary>
		private IEnumerable<IRib> NextExplosionWaveRibsToNode(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			foreach (IRib adjacentRib in from r in rib.ToNode.AdjacentRibs
			where r != rib
			select r)
			{
				adjacentRib.ResetExplosionWaveDirection();
				if (adjacentRib.ToNode == rib.ToNode)
				{
					adjacentRib.ExplosionWaveToNodeFromNode = true;
				}
				else
				{
					adjacentRib.ExplosionWaveFromNodeToNode = true;
				}
				yield return adjacentRib;
			}
		}
	}
}
