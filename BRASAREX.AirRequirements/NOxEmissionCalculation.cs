/*
 * Matches nitrogen oxide emission components and gives the shared gas-emission calculation its
 * limit concentration and factor.
 */
using System;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Выделение\примеси оксида азота: Гл = 0,00026 м%
    /// </summary>
    class NOxEmissionCalculation : GasEmissionCalculation
    {
        public const double MaxGasCValue = 0.00026;

        /// <summary>
        /// Among all calculations that match a component, the one with the highest Priority is
        /// used.
        /// </summary>
        public override Boolean IsApplicable(IAirComponent component)
        {
            return (component.TypeId == NOxEmission.IdValue);
        }

        public override double MaxGasC => MaxGasCValue;

        public override Guid FactorId => NOxFactor.IdValue;
    }
}
