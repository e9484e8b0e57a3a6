/*
 * Extension methods on INode that read a main-position id from the node's custom fields and follow
 * those ids through the scene. MainPosition walks the chain to its last node.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    static class NodeProperties
    {
        public static Guid? MainPositionId(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (node.CustomFields.HasField("PlanPositionShadow.MainPositionId"))
                return new Guid(node.CustomFields["PlanPositionShadow.MainPositionId"]);
            return null;
        }

        public static INode MainPosition(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            // The walk stops at the first node with no MainPositionId or whose id resolves to no
            // scene node. If the input node has no id, the input node itself is returned.
            var curNode = node;
            while (true)
            {
                var id = curNode.MainPositionId();
                if (id == null)
                    break;
                var parentNode = IoC.Scene.Node(id.Value);
                if (parentNode == null)
                    break;
                curNode = parentNode;
            }
            return curNode;
        }        
    }
}
