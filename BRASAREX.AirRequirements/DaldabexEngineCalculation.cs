using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Engine air calculation used only while the Daldabex method is the active method.
    /// </summary>
    internal class DaldabexEngineCalculation : IAirComponentCalculation
    {
        /// <summary>
        /// Applies only to engine components, and only when the global air service currently
        /// selects this method.
        /// </summary>
        public bool IsApplicable(IAirComponent component) => component.TypeId == Engine.IdValue && AirService.Default.MethodId == DaldabexMethod.IdValue;

        public double Priority => 2;

        /// <summary>
        /// Delegates to the general engine calculation with this method's own air rate per diesel
        /// horsepower. A new calculator is created on each call.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, MineSection section) => new EngineCalculation()
        {
            QPerHorsepowerForDiesel = 0.041666666666666664
        }.Calculate(component, section);

    }
}
