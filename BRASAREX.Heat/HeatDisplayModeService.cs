/*
 * Lazily created singleton that tracks which heat display modes are switched on, keyed by mode id.
 * Each entry pairs a mode with its enabled flag. Modes are taken from the IoC container at
 * construction, and those enabled by default are switched on then. Enabling a mode first disables
 * every other enabled mode with the same ExclusiveModeId, so at most one mode per exclusive group
 * is on. Each real state change raises the mode's activation or deactivation event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Heat
{
    class HeatDisplayModeService
    {
        private Dictionary<Guid, Tuple<IHeatDisplayMode, bool>> _displayModes = new Dictionary<Guid, Tuple<IHeatDisplayMode, bool>>();

        private static HeatDisplayModeService _default;
        public static HeatDisplayModeService Default
        {
            get { return _default ?? (_default = new HeatDisplayModeService()); }
        }

        private HeatDisplayModeService()
        {
            PopulateDisplayModes();
        }

        /// <summary>
        /// Sorted by display name on every read, whatever the dictionary order.
        /// </summary>
        public IEnumerable<IHeatDisplayMode> DisplayModes
        {
            get
            {
                foreach(var item in _displayModes.Values
                    .Select(t => t.Item1)
                    .OrderBy(m => m.DiplayName))
                    yield return item;
            }
        }

        private void PopulateDisplayModes()
        {
            foreach (var mode in IoC.Default.GetAll<IHeatDisplayMode>().OrderBy(m => m.DiplayName))
            {
                // The mode is stored as disabled first, so EnableDisplayMode finds the entry and
                // applies the group check. Add throws if two registered modes share an id.
                _displayModes.Add(mode.Id, Tuple.Create(mode, false));
                if(mode.IsEnabledByDefault)
                    EnableDisplayMode(mode.Id);
            }
        }

        public bool DisplayModeIsEnabled(Guid displayModeId)
        {
            // Unknown ids count as disabled.
            if (!_displayModes.ContainsKey(displayModeId))
                return false;
            return _displayModes[displayModeId].Item2;
        }

        public void EnableDisplayMode(Guid displayModeId)
        {
            if (!_displayModes.ContainsKey(displayModeId))
                return;

            var displayMode = _displayModes[displayModeId].Item1;
            if (_displayModes[displayModeId].Item2)
                return;

            // ToList takes a snapshot because DisableDisplayMode replaces dictionary entries
            // inside this loop, which would otherwise break the enumeration.
            foreach (var mode in _displayModes.Values.ToList().Where(t => t.Item2).Select(t => t.Item1).Where(m => m != displayMode && m.ExclusiveModeId == displayMode.ExclusiveModeId))
            {
                DisableDisplayMode(mode.Id);
            }

            _displayModes[displayModeId] = Tuple.Create(displayMode, true);
            displayMode.RaiseOnActivation();
        }

        public void DisableDisplayMode(Guid displayModeId)
        {
            if (!_displayModes.ContainsKey(displayModeId))
                return;

            var displayMode = _displayModes[displayModeId].Item1;
            if (!_displayModes[displayModeId].Item2)
                return;

            _displayModes[displayModeId] = Tuple.Create(displayMode, false);
            displayMode.RaiseOnDeactivation();
        }
    }
}
