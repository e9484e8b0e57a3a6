/*
 * Defines the shared behaviour of stopping-type rib items, which always report scale 1.512, GOST
 * true, the seals category and the bulkhead creation mode. OnRender and Perimeter both build a
 * rectangle 5 units wide, centred on the x origin and reaching 5 units past each face of the rib.
 * Subclasses supply only the fill brush and the material values answered through Value.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal abstract class BlindJumper : RibItemTemplateBase
	{
		protected BlindJumper()
		{
			// MaterialBrush is virtual, so this calls the subclass getter during base
			// construction. Each subclass returns a static field, which is already initialised at
			// that point, so the brush is frozen before any rendering uses it.
			MaterialBrush.Freeze();
		}
		
		public override double Scale
		{
			get { return 1.512; }
		}

		public override bool GOST
		{
			get { return true; }
		}

		public static readonly Guid AirComponentTypeId = new Guid("9d674d9f-3284-4f03-9abd-bc48a3cdd988");

		public override void OnRender(DrawingContext ctx)
		{
			var ribThickness = RibThickness();

			// The fill is drawn first and the 1.5-wide black outline is drawn over it, on the same
			// rectangle.
			ctx.DrawRectangle(MaterialBrush, null, new Rect(-2.5, -ribThickness / 2 - 5, 5, ribThickness + 10));
			var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.5);
			ctx.DrawRectangle(null, pen, new Rect(-2.5, -ribThickness / 2 - 5, 5, ribThickness + 10));
		}

		public override Rect Perimeter()
		{
			if (RibItem == null || RibItem.Rib == null)
				return base.Perimeter();

			// ReSharper disable once PossibleNullReferenceException
			var ribThickness = RibItem.Rib.Thickness * 2 / Scale / (2 * RibItem.Scale);
			// The thickness is Rib.Thickness / (Scale * RibItem.Scale). For example, thickness
			// 3.024 with item scale 1 gives 3.024 / 1.512 = 2, so the result is Rect(-2.5, -6, 5,
			// 12).
			return new Rect(-2.5, -ribThickness / 2 - 5, 5, ribThickness + 10);
		}

		public override string CategoryName
		{
			get { return BRASAREX.WelmeRen.Common.IoC.Language.Text(BRASAREX.WelmeRen.Common.CommonUITextModule.SealsId); }
		}

		public override Guid? CreationModeId
		{
			get { return RibItemTemplateBase.BulkheadDisplayModeId; }
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled item reports every property as not enabled, including the four that are
			// forced on below.
			if (IsDisabled)
				return false;

			if (propertyName == IsAlignedAlongSegmentProperty)
				return true;

			if (propertyName == IsBulkheadProperty)
				return true;

			if (propertyName == IsSealProperty)
				return true;

			if (propertyName == IsNotPassableProperty)
				return true;

			return base.HasPropertyEnabled(propertyName);
		}

		public override object Value(string propertyName)
		{
			if (propertyName == AirComponentTypeProperty)
				return AirComponentTypeId;

			return base.Value(propertyName);
		}

		protected abstract Brush MaterialBrush { get; }
	}
}
