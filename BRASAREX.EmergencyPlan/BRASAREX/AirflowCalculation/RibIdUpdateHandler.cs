/*
 * After a rib's id changes, position nodes are re-pointed from the old rib id to the rib now found
 * in the scene under the new id. For each position, observation reference marks recorded against
 * the old rib move to the same segment index on the new rib. For emergency positions, the rib,
 * escapeway and rescue-route entries for the old id are also rebuilt against the new rib, and each
 * entry keeps its own flag or rescue party. Nothing happens for non-rib contexts, or when the new
 * id is not in the scene.
 */
using System;
using BRASAREX.EmergencyPlan;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibIdUpdateHandler: IVisualObjectIdUpdateHandler
    {
        public void Update(VisualObjectIdUpdateContext context)
        {
            if (context.ObjectType != typeof(IRib))
            {
                return;
            }

            // The rib is looked up by its new id, so the scene must already hold it under that id
            // when the handler runs.
            var rib = IoC.Scene.Rib(context.NewId);
            if (rib == null)
            {
                return;
            }

            UpdatePositionLinks(rib, context.OldId, context.Nodes, context.NodeRefMarksWithoutRibs);
        }

        private void UpdatePositionLinks(IRib rib, Guid oldRibId, IList<INode> nodes, IDictionary<Guid, (Guid Id, int SegmentIndex)> refMarksWithoutRibs)
        {
            foreach (var node in nodes)
            {
                if (!node.IsPosition())
                {
                    continue;
                }

                // 1. Привязки источников наблюдения
                foreach (var refMark in node.RefMarks)
                {
                    // Only marks listed in the context's NodeRefMarksWithoutRibs map are rebound.
                    // That map gives the rib id and segment index each mark had before.
                    if (refMarksWithoutRibs.ContainsKey(refMark.Id))
                    {
                        (var ribWithRefMarkId, var segmentsIndex) = refMarksWithoutRibs[refMark.Id];
                        if (ribWithRefMarkId == oldRibId)
                        {
                            // The stored segment index is reused on the new rib, so it must be a
                            // valid index into that rib's segments.
                            refMark.RibSegment = rib.Segments[segmentsIndex];
                            // The location is recalculated after the segment changes, because the
                            // mark now lies on the new rib's segment.
                            refMark.RecalculateLocation();
                        }
                    }
                }

                if (!node.IsEmergencyPosition())
                {
                    continue;
                }

                // 2. Ветви
                var ribs = PositionProperties.Ribs(node)
                    .Where(l => l.RibId == oldRibId)
                    .ToList();
                for (var j = 0; j < ribs.Count; ++j)
                {
                    var positionRibItem = ribs[j];
                    PositionProperties.RemoveRib(node, oldRibId);
                    // Each re-added entry keeps the HasPositionColor flag of the entry it
                    // replaces.
                    PositionProperties.AddRib(node, rib, positionRibItem.HasPositionColor);
                }

                // 3. Пути выхода
                var escapeways = PositionProperties.Escapeways(node)
                    .Where(l => l.RibId == oldRibId).
                    ToList();
                for (var j = 0; j < escapeways.Count; ++j)
                {
                    var positionEscapeway = escapeways[j];
                    PositionProperties.RemoveEscapeway(node, oldRibId);
                    // The re-added escapeway keeps the IsReserve flag of the old entry.
                    PositionProperties.AddEscapeway(node, rib, positionEscapeway.IsReserve);
                }

                // 4. Пути спасения
                var rescueRoutes = PositionProperties.RescueRoutes(node)
                    .Where(l => l.RibId == oldRibId)
                    .ToList();
                for (var j = 0; j < rescueRoutes.Count; ++j)
                {
                    var positionRescueRoute = rescueRoutes[j];
                    // Rescue routes are removed and re-added per rescue party, so each party's
                    // route on the old rib is moved separately.
                    PositionProperties.RemoveRescueRoute(node, oldRibId, positionRescueRoute.RescuePartyId);
                    PositionProperties.AddRescueRoute(node, rib, positionRescueRoute.RescuePartyId);
                }
            }
        }
    }
}
