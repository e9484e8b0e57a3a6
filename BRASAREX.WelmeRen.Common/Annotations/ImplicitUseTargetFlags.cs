using System;

namespace BRASAREX.WelmeRen.Common.Annotations
{
    /// <summary>
    /// <see cref="UsedImplicitlyAttribute"/>
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is the same as Itself (1). A member may refer to Itself before its declaration
        /// because enum members are constants.
        /// </summary>
        Default = Itself,

        /// <summary>Members of entity marked with attribute are used implicitly. For example, if the class has <c>UsedImplicitly</c> attribute then all its members are used implicitly too.
        /// Has no effect for fields, properties and methods.</summary>
        Members = 2,

        /// <summary>Entity marked with attribute and all its members used implicitly.</summary>
        WithMembers = Itself | Members,

        /// <summary>Entity marked with attribute is used implicitly.</summary>
        Itself = 1
    }
}
