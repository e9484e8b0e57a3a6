/*
 * Describes the wooden variant of the automatic ventilation door. It gives ordering 602, code 104,
 * an RGB(247, 249, 77) material brush, a bilingual name, an icon, and fixed air permeability,
 * destruction energy and durability values. The symbol, bounds and air component type come from
 * the base class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	class WoodAutomaticVentilationDoor : AutomaticVentilationDoor
	{
		public override double OrderIndex
		{
			get { return 602; }
		}

		public override int Code
		{
			get { return 104; }
		}

		/// <summary>
		/// Static, so it is ready when the base constructor freezes it through MaterialBrush.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(247, 249, 77));

		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override IRibItemTemplate Copy()
		{
			// A new instance is a complete copy, as the template holds no state.
			return new WoodAutomaticVentilationDoor();
		}

		public override string OriginalDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					? "Automatic ventilation door (wood)"
					: "Дверь вентиляционная автоматическая (деревянная)";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource(
					"pack://application:,,,/BRASAREX;component/Images/automatic_door_wood.png",
					UriKind.RelativeOrAbsolute);
			}
		}

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // This is 0.016052 squared, about 2.58e-4, times Conversions.G, the same
                // coefficient as the metal variant.
                return Math.Pow(0.016052, 2) * Conversions.G;
            }

            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                // The destruction energy for wood is 0.03, the lowest of the automatic doors;
                // durability is 10000, and other names go to the base.
                return 0.03;
            }

            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
