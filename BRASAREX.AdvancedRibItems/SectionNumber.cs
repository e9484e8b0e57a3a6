/*
 * Abstract base for templates that show a section number. It fixes a doubled scale and a 25-by-25
 * square bounding area centred on the origin, and it enables the general-purpose property.
 */
using System;
using System.Windows;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    abstract class SectionNumber : RibItemTemplateBase {
        public override double Scale { get { return 1.512 * 2; } }

        public override Rect Perimeter() {
            // The square spans -12.5 to 12.5 on each axis, which matches the radius-12.5 circle
            // drawn by Stope.
            return new Rect(-25 / 2d, -25 / 2d, 25, 25);
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
    }
}
