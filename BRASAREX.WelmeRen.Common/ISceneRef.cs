using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Groups of responsible person roles
    /// </summary>
    public enum ResponsiblePersonGroups
    {
        /// <summary>
        /// Default group is for built-in roles
        /// </summary>
        Default,
        /// <summary>
        /// user group is for custom ( ad-hoc ) roles
        /// </summary>
        User,
        /// <summary>
        /// group of a person read without one
        /// </summary>
        Common,
        /// <summary>
        /// group of a person read from a schema file without one
        /// </summary>
        Project,
    }

    /// <summary>
    /// <see cref="ResponsiblePersonRoles"/>(FlagsAttribute) - allow using bitwise operations with multiple values
    /// </summary>
    [Flags]
    public enum ResponsiblePersonRoles : UInt32
    {
        /// <summary>
        ///         No role            
        /// </summary>
        None = 0,
        /// <summary>
        ///         Executor (role)            
        /// </summary>
        Executor = 0x01,
        /// <summary>
        ///         Operator (role)            
        /// </summary>
        [Obsolete]
        Operator = 0x02,
        /// <summary>
        ///         AccidentResponse Director (role)            
        /// </summary>
        [Obsolete]
        AccidentResponseDirector = 0x04,
        /// <summary>
        ///         Mine Rescue Operations Director (role)            
        /// </summary>
        [Obsolete]
        MineRescueOperationsDirector = 0x08,
        /// <summary>
        ///         Mine Rescuer (role)            
        /// </summary>
        [Obsolete]
        MineRescuer = 0x10,
        /// <summary>
        ///         Контактна особа (role)            
        /// </summary>
        [Obsolete]
        Contact = 0x20,
        /// <summary>
        ///         Відповідальний (role)            
        /// </summary>
        Responsible = 0x40,
        DeputyHead = 0x80,
        DeputyVentilation = 0x100,
        Foreman = 0x200,
        SeniorEngineer = 0x400,
        Electrician = 0x800,
        DeputyElectrician = 0x1000,
        Agg = 0x2000,
    }
}

namespace BRASAREX.WelmeRen.Common.Common
{
    public interface IObjectWithRotationAngle
    {
        double RotationAngle { get; set; }
    }

    /// <summary>
    /// Constants that bound branch resistance values used in network calculations.
    /// </summary>
    public static class ParametersForCalculations
    {
        /// <summary>
        /// Upper limit for an unscaled resistance value.
        /// </summary>
        public const double MaxResistance = 10_000 * 1;

        public const double ScaleResistance = 5 * 1;

        /// <summary>
        /// Worked value: 10000 times 5 gives 50000, the limit once the scale factor is applied.
        /// </summary>
        public const double MaxResistanceWithScale = MaxResistance * ScaleResistance;

        /// <summary>
        /// This limit is lower than MaxResistance and is kept as a separate constant.
        /// </summary>
        public const double MaxResistanceForCalculate = 5_098.581064889641;
    }
}
