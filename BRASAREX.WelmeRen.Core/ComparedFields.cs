/*
 * Declares a fixed list of named schema-element properties, from identity and geometry through
 * resistance and fan settings to bulkhead and vent values; their implicit integer values run from
 * 0 (Name) to 20 (VentWindowArea).
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    public enum ComparedFields
    {
        Name,
        Number,
        Layer,
        Type,
        RType,
        Resistance,
        Length,
        Perimeter,
        CrossSectionArea,
        FrictionFactor,
        HasPlumbing,
        HasDuctwork,
        Direction,
        FanType,
        FanTemplate,
        FanCurves,
        FanSpeed,
        FanPressure,
        BulkheadR,
        AirPermeability,
        VentWindowArea
    }
}
