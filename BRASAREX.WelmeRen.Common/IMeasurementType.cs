/*
 * Describes a kind of measurement: its quantity, display names, how a Measurement's value is
 * extracted, and which objects it applies to.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMeasurementType
    {
        Guid Id { get; }

        string DisplayName { get; }

        string ResultDisplayName { get; }

        Guid QuantityId { get; }

        IPhysicalQuantity Quantity();

        double MeasuredValue(Measurement measurement);

        bool IsApplicable(IVisualObject visualObject);
    }
}
