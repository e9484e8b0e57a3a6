/*
 * A heat source that evaporates water into the air along a rib at each time step. For every air
 * cell it computes evaporation from factor E, the cell's share of the surface area, the air
 * temperature and the relative humidity. It adds this amount to the absolute humidity and caps the
 * result at saturation. It can also recompute the air temperature from the actual humidity gain.
 */
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    internal class WaterEvaporationSource : IHeatSource
    {
        private double _factorE;
        private double _evaporationSurfaceArea;
        private bool _recalculateAirT;

        public WaterEvaporationSource(double factorE, double evaporationSurfaceArea, bool recalculateAirT)
        {
            _factorE = factorE;
            _evaporationSurfaceArea = evaporationSurfaceArea;
            _recalculateAirT = recalculateAirT;
        }

        public bool UseForZeroQ => true;
        
        public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration)
        {
            if (rib == null)
                throw new System.ArgumentNullException(nameof(rib));

            // A rib without humidity or temperature arrays is left unchanged.
            if (rib.AbsoluteHumidity == null || rib.AirTemperatures == null)
                return;
            
            // The temperature is recalculated only if the constructor asked for it and the rib has
            // temperature cells.
            bool recalculateAirT = _recalculateAirT &&
                                   rib.AirTemperatures.Length > 0;
            
            // The cell count comes from the humidity array; the loop is also bounded by the
            // temperature array, so the shorter one limits it.
            int n = rib.AbsoluteHumidity.Length;
            double dX = rib.Length / n;
            // Volume of one cell, which turns the evaporated amount into a change in absolute
            // humidity.
            double partV = rib.CrossArea * dX;
            
            // The surface area is split evenly, so each cell gets 1/n of it.
            double partEvaporationSurfaceArea = _evaporationSurfaceArea / n;

            for (int j = 0; j < n && j < rib.AirTemperatures.Length; j++)
            {
                float T_air = rib.AirTemperatures[j];
                float W_old = rib.AbsoluteHumidity[j];

                // The evaporation rate times the step deltaT, divided by the cell volume, gives
                // the humidity increase for this step.
                double water_evaporation_for_part_for_time =
                    HeatPhysicsHelper.EvaporationSpeedUsingFactorE(
                        _factorE,
                        partEvaporationSurfaceArea,
                        T_air,
                        HeatPhysicsHelper.RelativeHumidity(W_old, T_air)) *
                    deltaT / partV;

                float W = rib.AbsoluteHumidity[j];
                rib.AbsoluteHumidity[j] += (float) water_evaporation_for_part_for_time;

                float W_max = HeatPhysicsHelper.AbsoluteHumidity(
                    100,
                    rib.AirTemperatures[j]);
                // Capped at the absolute humidity for 100 % relative humidity at the cell's air
                // temperature.
                rib.AbsoluteHumidity[j] = Math.Min(rib.AbsoluteHumidity[j], W_max);
				
                // DW is the increase that actually remains after the cap, set to 0 if the cap
                // ended below the previous value.
                float DW = rib.AbsoluteHumidity[j] - W;
                DW = DW >= 0 ? DW : 0;
              
                if (recalculateAirT)
                {
                    rib.AirTemperatures[j] = HeatPhysicsHelper.AirTemperatureAfterEvaporation(
                        T_air,
                        DW);
                }
            }
        }
    }
}
