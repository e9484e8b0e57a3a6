/*
 * Extends the airflow rib with the heat calculation's per-rib state. SetHeatProperties fills the
 * four heat-transfer factors and HeatSources. SetInitialRibDataFromModel seeds the temperature,
 * gas and humidity arrays, PreviousQ, RockTemperature and the end-node pressures before
 * calculation.
 */
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    public class HeatedRib : AiredRib 
    {
        public double StandardHeatFactor;
        public double StandardHeatFactorQ;
        public double StandardHeatFactorS;
        public double StandardHeatFactorP;

        public double? PreviousQ = null;

        //пины методу внешних источников тепла
        public IHeatSource[] HeatSources = null;
        public float[] AirTemperatures = null;
        public float[] GasConcentrations = null;
        public float[] AbsoluteHumidity = null;
        public float[] PreviousAirTemperatures = null;
        public float[] PreviousGasConcentrations = null;
        public float[] PreviousAbsoluteHumidity = null;
        internal float LastAirTemperature = 0;
        internal float LastGasConcentration = 0;
        internal float LastAbsoluteHumidity = 0;
        internal float[,] RockTemperature = null;
    }
}
