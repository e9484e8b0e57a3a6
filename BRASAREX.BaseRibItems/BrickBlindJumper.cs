/*
 * Brick variant of BlindJumper. It fixes its sort order, template code, display name, icon and
 * brush, and it overrides three physical properties, leaving every other property to the base
 * class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class BrickBlindJumper : BlindJumper
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 504; }
		}

		public override int Code
		{
			get { return 66; }
		}

		public override IRibItemTemplate Copy()
		{
			// Returns a fresh instance, since the class holds no per-instance state that would
			// need copying.
			return new BrickBlindJumper();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Brick stopping" : "Перемычка глухая (кирпичная)"; }
		}

		public override ImageSource IconSource
		{
			// ReSharper disable once StringLiteralTypo
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blind_bulkhead_brick.png", UriKind.RelativeOrAbsolute); }
		}

		/// <summary>
		/// 0.003765² × 9.80665 ≈ 1.39e-4. This lies between concrete and wood.
		/// </summary>
		public override object Value(string propertyName)
		{
			// Property names are matched exactly; any other name falls through to base.Value.
			if (propertyName == AirPermeabilityProperty)
				return Math.Pow(0.003765, 2) * Conversions.G;

			if (propertyName == BulkheadEnergyOfDestructionProperty)
				return 0.06;

			if (propertyName == DurabilityProperty)
				return 10000;

			return base.Value(propertyName);
		}

		/// <summary>
		/// OrderIndex 504 sits between wood and metal.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(245, 152, 49));
	}
}
