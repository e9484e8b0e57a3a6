/*
 * Returns a section's components without seals, sorted by the name of each component's type as
 * looked up in the single shared AirService instance.
 */
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    static class AirRequirementsDataService
    {
        public static IEnumerable<IAirComponent> GetSectionItems(MineSection section)
        {
            return MineSectionProps.Components(section)
                .Where(c => c.TypeId != Seal.IdValue)
                .OrderBy(c => AirService.Default.ComponentType(c.TypeId).Name);
        }
    }
}
