/*
 * Holds the four values edited for an oblique projection, starting at 0, 45, 100 and 100 for a new
 * instance, and copies them through Clone.
 */
using System;

namespace BRASAREX.UI.Controls
{
    public sealed class ObliqueProjectionSettingsState : ICloneable
    {
        public double NorthAngle { get; set; }
        public double XOYAngle { get; set; } = 45;
        public double YDistortion { get; set; } = 100;
        public double ZDistortion { get; set; } = 100;

        /// <summary>
        /// Returns a new instance carrying the same four values, so later edits to either object do
        /// not reach the other.
        /// </summary>
        public object Clone()
        {
            return new ObliqueProjectionSettingsState
            {
                NorthAngle = NorthAngle,
                XOYAngle = XOYAngle,
                YDistortion = YDistortion,
                ZDistortion = ZDistortion
            };
        }
    }
}
