/*
 * Adapts a rib item from the schema into an air component. Identity, display name, icon and custom
 * fields are all read from the wrapped rib item and its template. The parent section is looked up
 * by the rib's id.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Component that is created from MineSectoft's RibItem
    /// </summary>
    class ExcelRibItemComponent : ExcelComponentBase
    {
        public ExcelRibItemComponent(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");

            RibItem = ribItem;
        }

        /// <summary>
        /// Rib Item 
        /// </summary>
        public IRibItem RibItem { get; private set; }

        /// <summary>
        /// Id of the component
        /// </summary>
        public override Guid Id
        {
            get { return RibItem.Id; }

            // Assignments are ignored, so the id always follows the rib item.
            set { }
        }

        /// <summary>
        /// Type Id of the compoennt, or empty guid if TypeId is not defined
        /// </summary>
        public override Guid TypeId
        {
            get
            {
                // A null template value yields Guid.Empty rather than an exception.
                var result = (Guid?)RibItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
                if (!result.HasValue) { return Guid.Empty; }

                return (Guid)result;
            }
        }

        /// <summary>
        /// Always true, because every instance is built from an item on the schema.
        /// </summary>
        public override bool PlacedOnSchema { get { return true; } }

        public override string DisplayName
        {
            get { return RibItem.Template.DisplayName; }
        }

        public override ImageSource IconSource
        {
            get { return RibItem.Template.IconSource; }
        }

        /// <summary>
        /// Reads and writes pass straight through to the rib item, so seal fields parsed elsewhere
        /// come from it.
        /// </summary>
        public override FieldCollection CustomFields
        {
            get
            {
                return RibItem.CustomFields;
            }

            set
            {
                RibItem.CustomFields = value;
            }
        }

        public override MineSection ParentSection
        {
            get
            {
                // Returns null when IoC.MineSections is null.
                return IoC.MineSections?.PaintingSection(RibItem.Rib.Id);
            }
        }
    }
}
