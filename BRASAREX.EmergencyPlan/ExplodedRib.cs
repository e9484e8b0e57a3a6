/*
 * Airflow rib extended with explosion-wave state: a presence flag, an exclusion flag, and the
 * wave's start and end offsets.
 */
using BRASAREX.AirflowProperties;

namespace BRASAREX.EmergencyPlan
{
    public class ExplodedRib : AiredRib
    {
        public bool HasExplosionWave = false;
        public bool IsNotUsed = false;
        public double ExplosionWaveStartOffset = 0;
        public double ExplosionWaveEndOffset = 0;
    }
}
