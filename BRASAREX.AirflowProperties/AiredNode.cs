/*
 * An airflow-network node that holds air temperature, pressure and elevation, caches its list of
 * resistive adjacent ribs, and copies its air state onto another AiredNode through CopyTo.
 */
using MathNet.Numerics.Interpolation;
using System;
using System.Linq;

namespace BRASAREX.AirflowProperties
{
    public class AiredNode : Node<AiredRib>
    {
        private AiredRib[] _nonAtmosphereRibs;

        /// <summary>
        /// Filled on first read with the adjacent ribs of positive resistance and reused after
        /// that, so later changes to AdjacentRibs or to resistances are not reflected.
        /// </summary>
        public AiredRib[] NonAtmosphereRibs => _nonAtmosphereRibs ??= AdjacentRibs
            .Where(r => r.Resistance() > 0).ToArray();

        public double AirT;

        public double PreviousCalculatedAirT;

        public bool HasAtmosphere;

        public double Elevation;

        public double ModelAirP;

        public double AirP;

        public double? MeasuredAirP;

        public override void CopyTo(NodeBase nodeCopy)
        {
            if (nodeCopy == null)
            {
                throw new ArgumentNullException(nameof(nodeCopy));
            }
            base.CopyTo(nodeCopy);
            if (nodeCopy is AiredNode n)
            {
                n.AirT = AirT;
                n.HasAtmosphere = HasAtmosphere;
                n.Elevation = Elevation;
                n.AirP = AirP;
                n.MeasuredAirP = MeasuredAirP;
            }
        }
    }
}
