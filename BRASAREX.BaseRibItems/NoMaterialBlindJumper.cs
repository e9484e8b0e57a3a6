/*
 * Defines the plain stopping with no material: code 8, a white fill and the lowest stopping order,
 * 501. It is the only stopping here with a default keyboard shortcut. Its Value gives the smallest
 * air permeability and the largest destruction energy of the three.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class NoMaterialBlindJumper : BlindJumper
	{
		protected override Brush MaterialBrush
		{
			get { return MaterialBrushValue; }
		}

		public override double OrderIndex
		{
			get { return 501; }
		}

		public override int Code
		{
			get { return 8; }
		}

		public override IRibItemTemplate Copy()
		{
			return new NoMaterialBlindJumper();
		}

		public override string OriginalDisplayName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Stopping" : "Перемычка глухая"; }
		}

		public override ImageSource IconSource
		{
			get { return BRASAREX.WelmeRen.Common.UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blind_bulkhead.png", UriKind.RelativeOrAbsolute); }
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// The command id comes from Code, so the A-then-W chord adds an item with code 8. If
			// Code changes, the shortcut follows it.
			yield return new KeyboardShortcut { ShellCommandId = AddRibItemShellCommand.CommandId(Code), FirstKey = Key.A, SecondKey = Key.W };
		}

		public override object Value(string propertyName)
		{
			if (propertyName == AirPermeabilityProperty)
				return Math.Pow(0.001, 2) * Conversions.G;

			if (propertyName == BulkheadEnergyOfDestructionProperty)
				return 1.6;

			if (propertyName == DurabilityProperty)
				return 10000;

			return base.Value(propertyName);
		}

		/// <summary>
		/// The shared system White brush is already frozen, so the base constructor's Freeze call
		/// still succeeds.
		/// </summary>
		private static readonly SolidColorBrush MaterialBrushValue = Brushes.White;
	}
}
