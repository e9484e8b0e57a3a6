/*
 * When a node's id changes, every position copy whose main-position link holds the old id is
 * rewritten to point at the new id. Contexts for any other object type are ignored.
 */
using System;
using BRASAREX.EmergencyPlan;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class PositionIdUpdateHandler: IVisualObjectIdUpdateHandler
    {
        public void Update(VisualObjectIdUpdateContext context)
        {
            if (context.ObjectType != typeof(INode))
            {
                return;
            }

            UpdatePositionCopies(context.OldId, context.NewId, context.Nodes);
        }

        private void UpdatePositionCopies(Guid oldPositionId, Guid newPositionId, IList<INode> nodes)
        {
            for (var i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i];
                // Only nodes whose item code marks them as position copies are checked. All other
                // nodes keep their properties unchanged.
                if (node.ItemCode != PositionCopy.CodeValue)
                {
                    continue;
                }

                if (PositionProperties.MainPositionId(node) == oldPositionId)
                {
                    PositionProperties.SetMainPositionId(node, newPositionId);
                }
            }
        }
    }
}
