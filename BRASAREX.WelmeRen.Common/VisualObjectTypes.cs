/*
 * Five visual object categories: ribs, rib items, end nodes, positions, measuring stations.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum VisualObjectTypes
    {
        Ribs,
        RibItems,
        EndNodes,
        Positions,
        MeasuringStations,
    }
}
