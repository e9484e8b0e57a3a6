/*
 * Describes a selectable system of units by Id and name, with preferred UI cultures and a default
 * flag.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface ISystemOfUnits
    {
        Guid Id { get; }
        string DisplayName { get; }
        IEnumerable<string> PreferredUICulture { get; }
        bool IsDefault { get; }
    }
}
