using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// The purpose of this class is to provide additional helper methods for working
    /// with vent modes.
    /// </summary>
    public static class VentModeUtils
    {
        /// <summary>
        /// Picks the mode to use: the passed-in id, else the scene's current mode, else null. The
        /// default mode is never returned, so null means "use the default mode".
        /// </summary>
        public static Guid? GetVentModeId(Guid? ventModeId = null)
        {
            var defaultVentMode = IoC.Scene.DefaultVentMode;

            // A nullable Guid compared with the default mode; an explicit request for the default
            // returns null rather than falling through to the current mode.
            if (ventModeId != null)
            {
                return ventModeId == defaultVentMode ? null : ventModeId;
            }

            var currentVentModeId = IoC.Scene.CurrentVentModeId;

            if (currentVentModeId != null &&
                currentVentModeId != defaultVentMode)
            {
                return currentVentModeId.Value;
            }

            return null;
        }

        public static string VentModeFieldValue(IRibItem ribItem, VentModeObjectTypes type, Guid modeId, string fieldName)
        {
            // Missing per-type and per-mode storage is created empty, so even a read adds entries
            // to the item.
            if (!ribItem.VentModeFields.ContainsKey(type))
            {
                ribItem.VentModeFields.Add(type, new Dictionary<Guid, FieldCollection>());
            }

            if (!ribItem.VentModeFields[type].ContainsKey(modeId))
            {
                ribItem.VentModeFields[type].Add(modeId, new FieldCollection());
            }

            return ribItem.VentModeFields[type][modeId][fieldName];
        }

        public static void SetVentModeFieldValue(IRibItem ribItem, VentModeObjectTypes type, Guid modeId, string fieldName, string value)
        {
            if (!ribItem.VentModeFields.ContainsKey(type))
            {
                ribItem.VentModeFields.Add(type, new Dictionary<Guid, FieldCollection>());
            }

            if (!ribItem.VentModeFields[type].ContainsKey(modeId))
            {
                ribItem.VentModeFields[type].Add(modeId, new FieldCollection());
            }

            // Both levels are created first, so this indexer assignment never hits a missing key.
            ribItem.VentModeFields[type][modeId][fieldName] = value;
        }
    }
}
