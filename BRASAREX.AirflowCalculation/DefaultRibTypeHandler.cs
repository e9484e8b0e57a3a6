/*
 * Fills a newly created rib's type-related properties from the rib type flagged as default. It
 * copies that type's id, cross-section type, surface type and maximum air velocity onto the rib.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Default properties setter to be used when a rib is created.
    /// Sets default rib type and sets its properties.
    /// </summary>
    internal class DefaultRibTypeHandler : IDefaultPropsHandler
    {
        #region Methods

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public void SetDefaultProps(IVisualObject visualObject)
        {
            IRib rib = visualObject as IRib;
            if (rib == null)
                return;
            // The first type with IsDefault is used. If no type is flagged, or the object is not a
            // rib, the rib keeps whatever properties it already had.
            RibType defaultRibType =  RibTypeService.Default.RibTypes.FirstOrDefault(t => t.IsDefault);
            if (defaultRibType == null)
                return;
            RibProperties.SetRibTypeId(rib, defaultRibType.Id);
            RibProperties.SetCrossSectionTypeId(rib, defaultRibType.CrossSectionTypeId);
            RibProperties.SetSurfaceTypeId(rib, defaultRibType.SurfaceTypeId);
            RibProperties.SetMaxAirVelocity(rib, defaultRibType.MaxAirVelocity);
        }

        #endregion
    }
}
