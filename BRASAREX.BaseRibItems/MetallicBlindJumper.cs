/*
 * Defines the metal stopping: a BlindJumper with code 114 and order 505, filled with the same
 * colour as the metal ventilation door. Its Value gives the largest air permeability of the three
 * stoppings and the smallest destruction energy, and passes unmatched properties to the base.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class MetallicBlindJumper : BlindJumper
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 505; }
		}

		public override int Code
		{
			get { return 114; }
		}

		public override IRibItemTemplate Copy()
		{
			return new MetallicBlindJumper();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Metal stopping" : "Перемычка глухая (металлическая)"; }
		}

		public override ImageSource IconSource
		{
			// ReSharper disable once StringLiteralTypo
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blind_bulkhead_metal.png", UriKind.RelativeOrAbsolute); }
		}

		public override object Value(string propertyName)
		{
			if (propertyName == AirPermeabilityProperty)
				return Math.Pow(0.01065, 2) * Conversions.G;

			if (propertyName == BulkheadEnergyOfDestructionProperty)
				return 0.32;

			if (propertyName == DurabilityProperty)
				return 10000;

			return base.Value(propertyName);
		}

		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(219, 168, 234));
	}
}
