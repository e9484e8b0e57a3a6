/*
 * Airflow rib extended with fire-spread state, such as FireT alongside PreviousFireT and the
 * current and previous maxima. The AirDirection setter keeps the value it replaces in
 * PreviousAirDirection, so a change of direction between two assignments can be detected.
 */
using BRASAREX.AirflowProperties;

namespace BRASAREX.EmergencyPlan
{
    public sealed class FiredRib : AiredRib
    {
        private bool _airDirection;

        public FiredRib()
        {
            // Marks that no air direction has been assigned yet; the first assignment to
            // AirDirection clears this flag.
            AirDirectionAfterInit = true;
        }

        public string Name { get; set; }

        public bool HasFire { get; set; }

        public bool IsNotUsed { get; set; }

        public double LengthFromFire { get; set; }

        /// <summary>
        /// Время распространения пожара в начальной точке ветви
        /// </summary>
        public double WallTinStartNode { get; set; }

        /// <summary>
        /// Время распространения пожара в конечной точке ветви
        /// </summary>
        public double WallTinEndNode { get; set; }

        public bool IsMain { get; set; }

        public int ProcessingOrderIndex { get; set; }

        public double ExpValue { get; set; }

        public double HeatEmissionFactor { get; set; }

        public double AParameter { get; set; }

        public bool IsFireMain { get; set; }

        public double FireT { get; set; }

        public double PreviousFireT { get; set; }

        public double AbsDeltaT { get; set; }

        public double RibAirDensity { get; set; }

        public double AirWeightPressureDelta { get; set; }

        public bool AirDirection
        {
            get => _airDirection;
            set
            {
                // On the first assignment the previous direction is set equal to the new one, so
                // no change is seen. For example, setting true and then false gives
                // PreviousAirDirection true and AirDirection false.
                if (AirDirectionAfterInit)
                {
                    AirDirectionAfterInit = false;
                    PreviousAirDirection = value;
                }
                else
                {
                    PreviousAirDirection = _airDirection;
                }

                _airDirection = value;
            }
        }

        public bool PreviousAirDirection { get; private set; }

        public bool AirDirectionAfterInit { get; private set; }

        public double MaxFireT { get; set; }

        public double PrevMaxFireT { get; set; }

        public double MaxMainFireT { get; set; }

        public double PrevMaxMainFireT { get; set; }
    }
}
