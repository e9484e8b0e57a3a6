/*
 * A properties panel for a Measurement: it checks applicability, initializes, saves, and creates a
 * new panel.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMeasurementPropsPanel
    {
        Guid Id { get; }

        double OrderIndex { get; }

        bool IsApplicable(Measurement measurement);

        void Initialize(Measurement measurement);

        void Save();

        IMeasurementPropsPanel CreateNew();
    }
}
