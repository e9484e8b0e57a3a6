using BRASAREX;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Enums
{
    /// <summary>
    /// Type of the seal definitions
    /// </summary>
    enum ExcelSealDefinitionTypes
    {
        /// <summary>
        /// Seal defined by pressure drop rather than by airflow quantity.
        /// </summary>
        ByDeltaP,
        ByQ
    }

    /// <summary>
    /// Type of the seal
    /// </summary>
    enum ExcelSealTypes
    {
        Airlock,
        Crossing
    }

    /// <summary>
    /// Airlock airway wall type
    /// </summary>
    enum ExcelSealWallTypes
    {
        Stopping,
        SingleLeafDoor,
        DoubleLeafDoor
    }

    /// <summary>
    /// Airlock airway wall surface
    /// </summary>
    enum ExcelSealWallSurfaces
    {
        None,
        Polyurethane
    }

    /// <summary>
    /// Type of the air calculation in the Excel export
    /// </summary>
    public enum ExcelAirCalculations
    {
        /// <summary>
        /// Summation adds the airflow demands, while Maximum takes the largest one.
        /// </summary>
        Summation,
        Maximum,
        /// <summary>
        /// The maximum is taken per section instead of across the whole export.
        /// </summary>
        MaximumOnSection
    }

    /// <summary>
    /// Fan calculation method in the Excel export
    /// </summary>
    enum ExcelFanCalcMethods
    {
        /// <summary>
        /// Fan sized from its duty point rather than from the required airflow.
        /// </summary>
        ByDutyPoint,
        ByRequiredQ
    }

    /// <summary>
    /// Type of the air calculation for auxilliary fan airways in the Excel export
    /// </summary>
    enum ExcelAirTypes
    {
        /// <summary>
        /// UsedAsFresh marks air that is counted as fresh for auxiliary fan airways.
        /// </summary>
        Fresh,
        UsedAsFresh
    }

    /// <summary>
    /// Type of the recirculation parameters
    /// </summary>
    enum ExcelRecirculationTypes
    {
        /// <summary>
        /// Recirculation given as a factor or as an absolute quantity.
        /// </summary>
        Factor,
        Quantity
    }
}
