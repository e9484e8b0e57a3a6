using System;
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Типы газовыделений для вертикальных стволов
    /// </summary>
    [Flags]
    public enum GasEmissionTypes
    {
        None = 0,
        Methane = 1,
        CarbonMonoxide= 2,
        Hydrogen = 4
    }
}
