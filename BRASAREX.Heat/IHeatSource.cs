/*
 * Defines a contract for objects that modify a HeatedRib's data, given the current time and step
 * size.
 */
namespace BRASAREX.Heat
{
    public interface IHeatSource
    {
        bool UseForZeroQ { get; }
        void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration);
    }
}
