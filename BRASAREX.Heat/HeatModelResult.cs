/*
 * Data carriers for one buffered calculation step: a time plus per-rib results keyed by rib Id.
 * SaveHeatModelResults copies each of these into a RibModelData record.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    public class HeatModelResult
    {
        public Double Time;
        public Dictionary<Guid, HeatModelRibResult> RibResults;
    }
    
    public class HeatModelRibResult
    {
        public Guid RibId;
        public float AirQ;
        /// <summary>
        /// Null pressures are copied into the saved record unchanged.
        /// </summary>
        public float? FromNodeAirPressure;
        public float? ToNodeAirPressure;

        public float[] AirTemperatures = null;
        public float[] GasConcentrations = null;
        public float[] AbsoluteHumidity = null;
        public float[,] RockTemperature = null;
    }
}
