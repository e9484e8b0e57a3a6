/*
 * Defines the metal variant of AdjustableWindowVentilationDoor with code 61 and order 1004. It
 * supplies the fill brush, the names and the icon. Value answers only DurabilityProperty itself
 * and sends all other properties to the base class.
 */
using System;
using System.Windows.Media;

namespace BRASAREX.BaseRibItems
{
	internal class MetallicAdjustableWindowVentilationDoor : AdjustableWindowVentilationDoor
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 1004; }
		}

		public override int Code
		{
			get { return 61; }
		}

		public override BRASAREX.WelmeRen.Common.IRibItemTemplate Copy()
		{
			// The class has no instance fields, so a new instance is a complete copy.
			return new MetallicAdjustableWindowVentilationDoor();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish 
				? "Metal wall with an adjustable orifice" 
				: "Дверь вентиляционная с регулируемым окном (металлическая)"; }
		}

		public override ImageSource IconSource
		{
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vent_window_metal.png", UriKind.RelativeOrAbsolute); }
		}

		public override object Value(string propertyName)
		{
			if (propertyName == DurabilityProperty)
				return 10000;

			return base.Value(propertyName);
		}

		/// <summary>
		/// Uses the same RGB as the metal stopping, so both metal items fill in the same colour.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(219, 168, 234));
	}
}
