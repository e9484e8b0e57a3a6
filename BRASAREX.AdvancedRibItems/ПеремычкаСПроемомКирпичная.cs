/*
 * Subclass of ПеремычкаСПроемом whose squares use an orange fill. Besides the brush, it supplies a
 * sort index, code, copy, display name, icon and a fixed durability.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаСПроемомКирпичная
        : ПеремычкаСПроемом
    {
        /// <summary>
        /// Built once through RenderCache and held statically, so it is ready before the base
        /// constructor reads MaterialBrush.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = RibItemTemplateBase.RenderCache.SolidColorBrush(
                Color.FromRgb(245, 152, 49),
                1);

        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Fourth of the values 1200 to 1204 used by the five ПеремычкаСПроемом subclasses.
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                return 1203;
            }
        }

        public override int Code
        {
            get
            {
                return 75;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаСПроемомКирпичная();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка с проемом (кирпичная)";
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
                        + "component/Images/arc_brick.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}
