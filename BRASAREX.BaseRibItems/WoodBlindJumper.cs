/*
 * Defines a wooden variant of BlindJumper with its own code, ordering, bilingual display name,
 * icon and static yellow material brush. It answers three property lookups itself and passes every
 * other property name to the base class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class WoodBlindJumper : BlindJumper
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 503; }
		}

		public override int Code
		{
			get { return 68; }
		}

		/// <summary>
		/// Returning a new instance is a full copy because the type holds no instance fields, and
		/// the brush is static and shared.
		/// </summary>
		public override IRibItemTemplate Copy()
		{
			return new WoodBlindJumper();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Wooden stopping" : "Перемычка глухая (деревянная)"; }
		}

		public override ImageSource IconSource
		{
			// ReSharper disable once StringLiteralTypo
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blind_bulkhead_wood.png", UriKind.RelativeOrAbsolute); }
		}

		/// <summary>
		/// 0.01065² × 9.80665 ≈ 1.11e-3. This equals the metal stopping and is the highest of the
		/// set.
		/// </summary>
		public override object Value(string propertyName)
		{
			if (propertyName == AirPermeabilityProperty)
				return Math.Pow(0.01065, 2) * Conversions.G;

			if (propertyName == BulkheadEnergyOfDestructionProperty)
				return 0.03;

			if (propertyName == DurabilityProperty)
				return 10000;

			// Any name other than the three above falls through here, so the base class decides
			// its value.
			return base.Value(propertyName);
		}

		/// <summary>
		/// OrderIndex 503 sits between concrete and brick.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(247, 249, 77));
	}
}
