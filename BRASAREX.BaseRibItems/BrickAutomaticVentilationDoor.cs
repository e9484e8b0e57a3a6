/*
 * Describes the brick variant of the automatic ventilation door. It provides ordering 603, code
 * 105, an RGB(245, 152, 49) material brush, a bilingual name, an icon, and values for air
 * permeability, destruction energy and durability. The symbol, bounds and air component type come
 * from the base.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	class BrickAutomaticVentilationDoor : AutomaticVentilationDoor
	{
		public override double OrderIndex
		{
			get { return 603; }
		}
		
		public override int Code
		{
			get { return 105; }
		}

		/// <summary>
		/// Static, so it is initialized before the base constructor freezes it through
		/// MaterialBrush.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(245, 152, 49));

		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override IRibItemTemplate Copy()
		{
			// There is no instance state to carry over, so a copy is a fresh instance.
			return new BrickAutomaticVentilationDoor();
		}

		public override string OriginalDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					? "Automatic ventilation door (brick)"
					: "Дверь вентиляционная автоматическая (кирпичная)";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource(
					"pack://application:,,,/BRASAREX;component/Images/automatic_door_brick.png",
					UriKind.RelativeOrAbsolute);
			}
		}

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // This is 0.003863 squared, about 1.49e-5, multiplied by Conversions.G.
                return Math.Pow(0.003863, 2) * Conversions.G;
            }
            // The destruction energy for the brick door is 0.06, and durability is fixed at 10000;
            // any other name goes to the base.
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                return 0.06;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
