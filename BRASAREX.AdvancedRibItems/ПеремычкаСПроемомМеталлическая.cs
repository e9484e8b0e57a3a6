/*
 * Subclass of ПеремычкаСПроемом whose squares use a violet fill. Besides the brush, it supplies a
 * sort index, code, copy, display name, icon and a fixed durability.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаСПроемомМеталлическая
        : ПеремычкаСПроемом
    {
        /// <summary>
        /// Same colour as ДверьВентиляционнаяРешетчатаяМеталлическая. It is created once
        /// statically, so it is ready before the base constructor reads MaterialBrush.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = RibItemTemplateBase.RenderCache.SolidColorBrush(
                Color.FromRgb(219, 168, 234),
                1);

        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Highest of the values 1200 to 1204 used by the five ПеремычкаСПроемом subclasses.
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                return 1204;
            }
        }

        public override int Code
        {
            get
            {
                return 116;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаСПроемомМеталлическая();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка с проемом (металлическая)";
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
                        + "component/Images/arc_metal.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}
