/*
 * Supplies licence keys per module Guid or by default, and identifies the package type.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IActivationService
    {
        string ModuleLicenseKey(Guid moduleId);

        string DefaultLicenseKey();

        void IdentifyPackageType();
    }
}
