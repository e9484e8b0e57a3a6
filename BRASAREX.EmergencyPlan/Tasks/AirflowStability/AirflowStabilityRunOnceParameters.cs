/*
 * Settable inputs for one run: a start rib id, fire offset, a flag, fire power and two IRib
 * arrays; none are validated.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Tasks.AirflowStability
{
    public sealed class AirflowStabilityRunOnceParameters
    {
        public Guid StartRibGuid { get; set; }
        public double FireOffset { get; set; }
        public bool UseUnusedRibs { get; set; }
        public double FirePowerMBt { get; set; }
        public IRib[] WorkingRibs { get; set; }
        public IRib[] WorkingVisibleRibs { get; set; }
    }
}
