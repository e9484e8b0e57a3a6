/*
 * Base for the fan drawers: the shared Geolocation service, outer radius 10 and the _legacyScale
 * factor 3.024.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.Entities.Fans
{
    public class DxfFans
    {
        protected static readonly IGeolocationService Geolocation = IoC.Geolocation;
        protected static readonly double _fanOuterRadius = 10;
        protected static readonly double _legacyScale = 3.024;
    }
}
