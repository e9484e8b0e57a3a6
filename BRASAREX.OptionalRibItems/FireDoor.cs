/*
 * Defines the fire door rib item template. OnRender draws two red vertical strokes 5 units apart
 * whose length follows the rib thickness, so the symbol spans the rib it sits on. The template is
 * created under the bulkhead display mode and starts disabled; when enabled it exposes the
 * general-purpose, bulkhead and along-segment alignment properties. Value gives fixed answers for
 * air permeability, destruction energy and durability, and passes any other property to the base.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class FireDoor : RibItemTemplateBase
	{
		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		public override bool IsDisabledByDefault
		{
			get
			{
				return true;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			Pen pen = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Red), 1);
			// Half of the base rib thickness; for a thickness of 6, each stroke runs from y -3 to
			// y 3, at x -2.5 and at x 2.5.
			double num = base.RibThickness() / 2;
			ctx.DrawLine(pen, new Point(-2.5, -num), new Point(-2.5, num));
			ctx.DrawLine(pen, new Point(2.5, -num), new Point(2.5, num));
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled)
			{
				return false;
			}
			if (propertyName == RibItemTemplateBase.IsGeneralPurposeProperty)
			{
				return true;
			}
			if (propertyName == RibItemTemplateBase.IsBulkheadProperty)
			{
				return true;
			}
			if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty)
			{
				return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy()
		{
			return new FireDoor();
		}

		public override int Code
		{
			get
			{
				return 135;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Fire door";
				}
				return "Противопожарная дверь";
			}
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RegulatorsId);
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return new Guid?(RibItemTemplateBase.BulkheadDisplayModeId);
			}
		}

		public override bool GOST
		{
			get
			{
				return true;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/fire_door_16.png", UriKind.RelativeOrAbsolute);
			}
		}

		public override object Value(string propertyName)
		{
			if (propertyName == RibItemTemplateBase.AirPermeabilityProperty)
			{
				// Evaluates to Conversions.G, since the power term is 1.
				return Math.Pow(1, 2) * Conversions.G;
			}
			if (propertyName == RibItemTemplateBase.BulkheadEnergyOfDestructionProperty)
			{
				return 0.0;
			}
			if (propertyName == RibItemTemplateBase.DurabilityProperty)
			{
				// Returned boxed as an int, unlike the two double values above, so a caller
				// unboxing it must expect int.
				return 10000;
			}
			return base.Value(propertyName);
		}
	}

}
