/*
 * Describes an air consumer that is not drawn on the schema, keyed only by a component type id.
 * Its name and icon are looked up in AirService.Default by that type id and come back null when
 * the type is unknown.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// General-purpose air consumption component
    /// </summary>
    internal class VanillaComponent : ComponentBase
    {
        private Guid _typeId;
        private MineSection _parentSection;

        public VanillaComponent(Guid typeId, MineSection parentSection = null)
        {
            // Each instance gets a fresh Id, so two components of the same type stay distinct.
            Id = Guid.NewGuid();
            _typeId = typeId;
            
            // Starts with an empty field collection.
            CustomFields = new FieldCollection();

            // May be null, in which case ParentSection reports no section.
            _parentSection = parentSection;
        }

        /// <inheritdoc/>
        public override Guid Id { get; set; }

        /// <inheritdoc/>
        public override Guid TypeId => _typeId;

        /// <inheritdoc/>
        public override bool PlacedOnSchema => false;

        /// <inheritdoc/>
        public override string DisplayName => AirService.Default.ComponentType(TypeId)?.Name;

        /// <inheritdoc/>
        public override System.Windows.Media.ImageSource IconSource => AirService.Default.ComponentType(TypeId)?.Icon;

        /// <inheritdoc/>
        public override FieldCollection CustomFields { get; set; }

        /// <inheritdoc/>
        public override MineSection ParentSection => _parentSection;
    }
}
