/*
 * Describes a module: id, display name, group, version string, initialization and licence status
 * string.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IModuleInfo
    {
        Guid Id { get; }

        string DisplayName { get; }

        string GroupName { get; }

        string Version { get; }

        void Initialize();

        string IsLicensedStr { get; }
    }
}
