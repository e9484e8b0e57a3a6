/*
 * Subclass of ПеремычкаСПроемом whose squares use a yellow fill. Besides the brush, it supplies a
 * sort index, code, copy, display name, icon and a fixed durability.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаСПроемомДеревянная
        : ПеремычкаСПроемом
    {
        /// <summary>
        /// Static field initialized once through RenderCache before the type's first instance, so
        /// the base constructor can read it safely.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = RibItemTemplateBase.RenderCache.SolidColorBrush(
                Color.FromRgb(247, 249, 77),
                1);

        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Third of the values 1200 to 1204 used by the five ПеремычкаСПроемом subclasses.
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                return 1202;
            }
        }

        public override int Code
        {
            get
            {
                return 115;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаСПроемомДеревянная();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка с проемом (деревянная)";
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
                        + "component/Images/arc_wood.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}
