/*
 * Defines the fire door template for airway items. It draws two short red lines across the airway
 * and turns on the general-purpose, bulkhead, seal and aligned-along-segment properties. It gives
 * fixed values for air permeability and durability, and leaves every other property name to the
 * base template.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class FireDoor : RibItemTemplateBase
	{
		public override double Scale => 1.512;

		public override void OnRender(DrawingContext ctx)
		{
			var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1), 1);
			// Half the rib thickness, so each line spans the airway's full width about its axis;
			// the two lines stand 5 units apart.
			var w = RibThickness() / 2;
			ctx.DrawLine(pen, new Point(-2.5, -w), new Point(-2.5, w));
			ctx.DrawLine(pen, new Point(2.5, -w), new Point(2.5, w));
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (propertyName == IsGeneralPurposeProperty) return true;
			if (propertyName == IsBulkheadProperty) return true;
			if (propertyName == IsSealProperty) return true;
			if (propertyName == IsAlignedAlongSegmentProperty) return true;

			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy()
		{
			return new FireDoor();
		}

		public override int Code => 135;

		public override string OriginalDisplayName => !IoC.LanguageIsEnglish ? "Противопожарная дверь" : "Fire door";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.SealsId);

		public override Guid? CreationModeId => BulkheadDisplayModeId;
		
		public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/fire_door_16.png", UriKind.RelativeOrAbsolute);

		public override object Value(string propertyName)
		{
			// air permeability
			if (propertyName == AirPermeabilityProperty)
			{
				// 1 squared times 9.80665 gives 9.80665.
				var airResistance = Math.Pow(1, 2) * 9.80665;
				return airResistance;
			}

			// bulkhead durability
			if (propertyName == DurabilityProperty)
			{
				return 10000;
			}

			return base.Value(propertyName);
		}
	}
}
