/*
 * Parses a node's stored position-rib list into RibPositionLink objects, each of which points back
 * at that node.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Свойства позиций плана, хранимые в полях узла.
    /// </summary>
    internal static class NodeProperties
    {
        /// <summary>
        /// Выработки позиции из поля "PlanPosition.PositionRibs" (записи "id#флаг цвета позиции" через ';').
        /// </summary>
        public static IEnumerable<RibPositionLink> PositionRibs(INode node)
        {
            // Because this method is an iterator, the check runs only when enumeration starts, not
            // at the call.
            if (node == null)
                throw new ArgumentNullException("node");

            var properties = node.CustomFields["PlanPosition.PositionRibs"];
            if (string.IsNullOrEmpty(properties))
                yield break;

            foreach (var entry in properties.Split(';'))
            {
                // Index 0 is parsed as a Guid and index 1 as a bool. Input that fails either parse
                // throws during enumeration.
                var idAndFlag = entry.Split('#');
                yield return new RibPositionLink
                {
                    PlanPosition = node,
                    RibId = Guid.Parse(idAndFlag[0]),
                    RibHasPositionColor = bool.Parse(idAndFlag[1])
                };
            }
        }
    }
}
