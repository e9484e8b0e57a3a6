/*
 * Draws a block escapeway marker as a yellow bar with three black stripes, and gives the editor
 * its property switches, a fixed 30×10 bounding box, its type code, icon and localized name. The
 * bar is turned 90 degrees for vertical items placed on a rib, using the orientation that
 * RibItemProps stores. The marker is visible only while the emergency exit display mode is on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class BlockEscapeway : RibItemTemplateBase
	{
		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null) throw new ArgumentNullException(nameof(ctx));

			// чтобы перегородка всегда была расположена горизонтально - переворачиваем
			if (RibItem is { } ribItem)
			{
				// The rotation is pushed only for vertical items in OnRib mode. The Pop at the end
				// tests the same conditions, so the two checks must stay identical or the drawing
				// context's transform stack is left unbalanced.
				if (RibItemProps.Orientation(ribItem) == Orientations.Vertical)
				{
					if (ribItem.LocationMode == RibItemLocationModes.OnRib)
					{
						var rotate = new RotateTransform(90);
						rotate.Freeze();
						ctx.PushTransform(rotate);
					}
				}
			}

			var h = 5.0 / 2;
			if (RibItem?.Rib != null)
			{
				// The half-height follows the rib thickness in item units. A thickness of 30.24
				// with Scale 3.024 and an item scale of 1 gives h = 5, a bar 10 high. Without a
				// rib, h stays 2.5.
				h = RibItem.Rib.Thickness / 2 / Scale / RibItem.Scale;
			}

			ctx.DrawRectangle(Brushes.Yellow, null, new Rect(-15, -h, 30, 2 * h));
			// The black stripes cover -12.5..-5, -2.5..5 and 7.5..15. Yellow shows through at
			// -15..-12.5, -5..-2.5 and 5..7.5.
			ctx.DrawRectangle(Brushes.Black, null, new Rect(-12.5, -h, 7.5, 2 * h));
			ctx.DrawRectangle(Brushes.Black, null, new Rect(-2.5, -h, 7.5, 2 * h));
			ctx.DrawRectangle(Brushes.Black, null, new Rect(7.5, -h, 7.5, 2 * h));

			if (RibItem is { } ribItem2)
			{
				if (RibItemProps.Orientation(ribItem2) == Orientations.Vertical)
				{
					if (ribItem2.LocationMode == RibItemLocationModes.OnRib)
					{
						ctx.Pop();
					}
				}
			}
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (propertyName == IsGeneralPurposeProperty) return true;
			if (propertyName == IsAlignedAlongSegmentProperty) return true;

			return base.HasPropertyEnabled(propertyName);
		}

		public override Rect Perimeter()
		{
			return new Rect(-15, -5, 30, 10);
		}

		public override IRibItemTemplate Copy()
		{
			return new BlockEscapeway();
		}

		public override int Code => 149;

		public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayEmergencyExitMode.ModeId) && base.IsVisible;

		public override string OriginalDisplayName => !IoC.LanguageIsEnglish ? "Блоковый запасный выход" : "Block escapeway";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override Guid? CreationModeId => GeneralObjectDisplayModeId;

		public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/block_escapeway_16.png", UriKind.RelativeOrAbsolute);

		public override double Scale => 3.024;
	}
}
