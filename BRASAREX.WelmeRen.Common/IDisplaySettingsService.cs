/*
 * Keeps DisplaySettings entries that can be added, removed and checked for, with a SettingsChanged
 * event.
 */
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface IDisplaySettingsService
    {
        IEnumerable<DisplaySettings> Settings { get; }

        event System.EventHandler SettingsChanged;

        void AddSettings(DisplaySettings settings);

        void RemoveSettings(DisplaySettings settings);

        bool ContainsSettings(DisplaySettings settings);

    }
}
