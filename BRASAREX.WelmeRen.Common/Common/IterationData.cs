/*
 * Immutable pairing of a rib's Guid with four doubles: Q, a temperature, and the from-end and
 * to-end node temperatures, each set once by the constructor.
 */
using System;

namespace BRASAREX.WelmeRen.Common.Common
{
    /// <summary>
    /// As a struct, default(IterationData) has Guid.Empty and every double at 0.
    /// </summary>
    public struct IterationData
    {
        public Guid RibId { get; }

        public double Q { get; }

        public double Temperature { get;  }

        public double FromEndNodeTemperature { get; }

        public double ToEndNodeTemperature { get; }

        public IterationData(Guid ribId, double q, double temperature, double fromEndNodeTemperature, double toEndNodeTemperature)
        {
            RibId = ribId;
            Q = q;
            Temperature = temperature;
            FromEndNodeTemperature = fromEndNodeTemperature;
            ToEndNodeTemperature = toEndNodeTemperature;
        }
    }
}
