/*
 * A view model that wraps a required MineSection for the dialog list. Its DisplayName shows the
 * parent section's name before the section's own name, for example "A -> B", or only the section's
 * name when it has no parent.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика объекта оборудования, для которого будет сделан паспорт
    /// </summary>
    public class SurfacePassportVM : ViewModelBase
    {
        public SurfacePassportVM(MineSection section)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));

            Section = section;
        }
        public MineSection Section { get; }

        public string DisplayName
        {
            get
            {
                var parentSection = Section.Parent();
                return parentSection != null ? $"{parentSection.DisplayName} -> {Section.DisplayName}" : Section.DisplayName;
            }
        }
    }
}
