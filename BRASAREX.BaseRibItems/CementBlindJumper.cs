/*
 * Defines the concrete stopping: a green-filled BlindJumper with code 67 and order 502. It
 * overrides air permeability, destruction energy and durability, and passes every other property
 * to the base.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class CementBlindJumper : BlindJumper
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 502; }
		}

		public override int Code
		{
			get { return 67; }
		}

		public override IRibItemTemplate Copy()
		{
			return new CementBlindJumper();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Concrete stopping" : "Перемычка глухая (бетонная)"; }
		}

		public override ImageSource IconSource
		{
			// ReSharper disable once StringLiteralTypo
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blind_bulkhead_concrete.png", UriKind.RelativeOrAbsolute); }
		}

		public override object Value(string propertyName)
		{
			if (propertyName == AirPermeabilityProperty)
				return Math.Pow(0.003074, 2) * Conversions.G;

			if (propertyName == BulkheadEnergyOfDestructionProperty)
				return 0.6;

			if (propertyName == DurabilityProperty)
				return 10000;

			return base.Value(propertyName);
		}

		/// <summary>
		/// Static, so every instance shares one brush, which the BlindJumper constructor freezes.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(127, 168, 50));
	}
}
