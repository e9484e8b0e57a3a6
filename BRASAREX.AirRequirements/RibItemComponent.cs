/*
 * Adapts a RIB item to the ComponentBase contract by reading its identity, custom fields and type,
 * display name and icon (the last three from the item's template) from the wrapped item. The
 * parent section is found through IoC.MineSections by the id of the item's rib.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public class RibItemComponent : ComponentBase
    {
        public RibItemComponent(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                // Every property dereferences RibItem, so a null item is rejected here rather than
                // failing later.
                throw new ArgumentNullException(nameof(ribItem));
            }

            RibItem = ribItem;
        }

        /// <summary>
        /// RIB item reference
        /// </summary>
        public IRibItem RibItem { get; private set; }

        /// <inheritdoc/>
        public override Guid Id 
        { 
            get => RibItem.Id;
            // Assignments are discarded; Id always follows the wrapped item's Id.
            set { }
        }

        /// <inheritdoc/>
        public override Guid TypeId => (Guid?)RibItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty) ?? Guid.Empty;

        /// <inheritdoc/>
        public override bool PlacedOnSchema => true;

        /// <inheritdoc/>
        public override string DisplayName => RibItem.Template.DisplayName;

        /// <inheritdoc/>
        public override System.Windows.Media.ImageSource IconSource => RibItem.Template.IconSource;

        /// <inheritdoc/>
        public override FieldCollection CustomFields
        {
            get => RibItem.CustomFields;
            // Writes go straight to the wrapped item, so the component keeps no copy of its own.
            set => RibItem.CustomFields = value;
        }

        /// <inheritdoc/>
        public override MineSection ParentSection => IoC.MineSections?.PaintingSection(RibItem.Rib.Id);
    }
}
