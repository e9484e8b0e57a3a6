/*
 * Describes the concrete variant of the automatic ventilation door. It gives ordering 601, code
 * 103, an RGB(127, 168, 50) material brush, a bilingual name, an icon, and fixed air permeability,
 * destruction energy and durability values. Drawing, bounds and the air component type are
 * inherited.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	class CementAutomaticVentilationDoor : AutomaticVentilationDoor
	{
		public override double OrderIndex
		{
			get { return 601; }
		}
		
		public override int Code
		{
			get { return 103; }
		}

		/// <summary>
		/// Static, so it is ready before the base constructor freezes it via MaterialBrush.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(127, 168, 50));

		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override IRibItemTemplate Copy()
		{
			// A new instance is a complete copy, because no per-instance state exists.
			return new CementAutomaticVentilationDoor();
		}

		public override string OriginalDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					? "Automatic ventilation door (concrete)"
					: "Дверь вентиляционная автоматическая (бетонная)";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource(
					"pack://application:,,,/BRASAREX;component/Images/automatic_door_concrete.png",
					UriKind.RelativeOrAbsolute);
			}
		}

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // This is 0.003182 squared, about 1.01e-5, multiplied by Conversions.G.
                return Math.Pow(0.003182, 2) * Conversions.G;
            }
            // The destruction energy for concrete is 0.6, ten times the brick value. Durability is
            // 10000, and other names fall through to the base.
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                return 0.6;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
