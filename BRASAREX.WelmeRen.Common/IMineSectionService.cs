/*
 * Holds mine sections, added, looked up and deleted by Guid; finds the section painting a given
 * rib, updates painted ribs, and toggles display modes by Guid.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionService
    {
        IEnumerable<MineSection> Sections { get; }

        MineSection Section(Guid mineSectionId);

        void AddSection(MineSection mineSection);

        void DeleteSection(Guid mineSectionId);

        MineSection PaintingSection(Guid ribId);

        void UpdatePaintedRibs(MineSection mineSection);

        bool HasDisplayModeEnabled(Guid displayModeId);

        void EnabledDisplayMode(Guid displayModeId);

        void DisableDisplayMode(Guid displayModeId);


        void DeleteAllSections();
    }
}
