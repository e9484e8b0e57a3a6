/*
 * Base for the parameter A formulas: each subclass reads the initial pressure held here, writes
 * its steps into SbDebug and returns A from CalculateA, while Formula and ToString label the
 * variant.
 */
using System;
using System.Text;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public abstract class ParameterATypeCalculation
    {
        /// <summary>
        /// Never cleared, so each CalculateA call appends another block to CalculationDebug.
        /// </summary>
        protected readonly StringBuilder SbDebug = new StringBuilder();

        public abstract double CalculateA();
        public abstract string Formula { get; }

        private TwoValue<double, double> DeltaPInitialRaw { get; }

        /// <summary>
        /// Reads Pressure on each access, so changing the shared pair's Pressure changes later
        /// results.
        /// </summary>
        public double DeltaPInitial=> DeltaPInitialRaw.Pressure;

        public string CalculationDebug => SbDebug.ToString();

        protected ParameterATypeCalculation([NotNull]TwoValue<double, double> deltaPInitial)
        {
            DeltaPInitialRaw = deltaPInitial ?? throw new ArgumentNullException(nameof(deltaPInitial));
        }

        public virtual double GetAngle()
        {
            return 0.0;
        }

        protected double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
