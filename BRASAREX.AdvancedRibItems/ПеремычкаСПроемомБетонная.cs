/*
 * Subclass of ПеремычкаСПроемом whose squares use a green fill. Besides the brush, it supplies a
 * sort index, code, copy, display name, icon and a fixed durability.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаСПроемомБетонная
        : ПеремычкаСПроемом
    {
        /// <summary>
        /// Created once through RenderCache in a static field, so it exists before any instance's
        /// base constructor reads MaterialBrush.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = RibItemTemplateBase.RenderCache.SolidColorBrush(
                Color.FromRgb(127, 168, 50),
                1);

        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Second of the values 1200 to 1204 used by the five ПеремычкаСПроемом subclasses.
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                return 1201;
            }
        }

        public override int Code
        {
            get
            {
                return 74;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаСПроемомБетонная();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка с проемом (бетонная)";
            }
        }


        public override object Value(string propertyName)
        {
            // Fixed durability matching the other subclasses. Other properties defer to the base.
            if (propertyName == DurabilityProperty)
                return 10000;
            return base.Value(propertyName);
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;"
                        + "component/Images/arc_concrete.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}
