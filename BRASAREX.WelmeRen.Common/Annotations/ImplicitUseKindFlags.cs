using System;

namespace BRASAREX.WelmeRen.Common.Annotations
{
    /// <summary>
    /// <see cref="UsedImplicitlyAttribute"/>
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access (1), Assign (2) and InstantiatedWithFixedConstructorSignature
        /// (4), so its value is 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Field, property or method is accessed.</summary>
        Access = 1,

        /// <summary>Field or property value is assigned.</summary>
        Assign = 2,

        /// <summary>Applies to type and sets behavior for class instantiated via marked constructor with the same signature. Has no effect for fields and properties.</summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>Applies to type and sets behavior for class instantiated via any constructor. Has no effect for fields, properties and methods.</summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
