/*
 * Subclass of ПеремычкаСПроемом with white squares. Besides the brush, it supplies a sort index,
 * code, copy, display name, icon and a fixed durability.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаСПроемомБезМатериала
        : ПеремычкаСПроемом
    {
        /// <summary>
        /// Brushes.White is a shared, already frozen brush, so the base constructor's Freeze call
        /// leaves it unchanged.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = Brushes.White;

        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Lowest of the values 1200 to 1204 used by the five ПеремычкаСПроемом subclasses.
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                return 1200;
            }
        }

        public override int Code
        {
            get
            {
                return 72;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаСПроемомБезМатериала();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка с проемом";
            }
        }


        public override object Value(string propertyName)
        {
            // Same fixed durability as the other subclasses and ПеремычкаБарьерная. Every other
            // property falls through to the base.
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
                        + "component/Images/arc.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}
