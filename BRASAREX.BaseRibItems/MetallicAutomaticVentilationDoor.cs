/*
 * Describes the metal variant of the automatic ventilation door. It provides ordering 604, code
 * 106, an RGB(219, 168, 234) material brush, a bilingual name, an icon, and values for air
 * permeability, destruction energy and durability. Everything else, including the symbol and the
 * air component type, comes from the base.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	class MetallicAutomaticVentilationDoor : AutomaticVentilationDoor
	{
		public override double OrderIndex
		{
			get { return 604; }
		}
		
		public override int Code
		{
			get { return 106; }
		}

		/// <summary>
		/// Static, so the base constructor can freeze it through MaterialBrush before any subclass
		/// instance code runs.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(219, 168, 234));

		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override IRibItemTemplate Copy()
		{
			// A copy is a fresh instance, since the template holds no state.
			return new MetallicAutomaticVentilationDoor();
		}

		public override string OriginalDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					? "Automatic ventilation door (metal)"
					: "Дверь вентиляционная автоматическая (металлическая)";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource(
					"pack://application:,,,/BRASAREX;component/Images/automatic_door_metal.png",
					UriKind.RelativeOrAbsolute);
			}
		}

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // This is 0.016052 squared, about 2.58e-4, multiplied by Conversions.G; the wood
                // variant uses the same coefficient.
                return Math.Pow(0.016052, 2) * Conversions.G;
            }
            // The destruction energy for metal is 0.32 and durability is 10000; unmatched names go
            // to the base.
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                return 0.32;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
