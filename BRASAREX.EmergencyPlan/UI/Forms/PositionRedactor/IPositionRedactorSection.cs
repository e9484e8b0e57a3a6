/*
 * Contract for one section of the position editor: it exposes an id, a display name, a sort key
 * and its UI, is initialized with a position node and the parent view model, and offers validation
 * and saving.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    public interface IPositionRedactorSection
    {
        Guid Id { get; }
        string DisplayName { get; }
        double OrderIndex { get; }
        FrameworkElement UI { get; }
        void Initialize(INode position, PositionRedactorFormVM parentVM);
        void Save();
        bool IsValidate();
    }
}
