/*
 * A UI part of a mine section's properties, placed by tab id and order; Initialize takes a
 * section, owner window and focus flag.
 */
using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionPropertiesSection
    {
        Guid TadId { get; }

        double TabOrderIndex { get; }

        string TabDisplayName { get; }

        double OrderIndex { get; }       

        string DisplayName { get; }

        FrameworkElement UI { get; }

        void Initialize(MineSection mineSection, Window ownerWindow, bool focus);

        void Save();
    }
}
