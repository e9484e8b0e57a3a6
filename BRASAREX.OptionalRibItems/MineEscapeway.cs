/*
 * Draws a mine escapeway marker as a yellow bar with two black stripes, and gives the editor its
 * property switches, fixed bounding box, code, icon and localized name. The bar is rotated for
 * vertical items on a rib, and the marker is shown only in the emergency exit display mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class MineEscapeway : RibItemTemplateBase
	{
		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null) throw new ArgumentNullException(nameof(ctx));

			// чтобы перегородка всегда была расположена горизонтально - переворачиваем
			if (RibItem is { } ribItem)
			{
				// The push here and the Pop below depend on the same orientation and location
				// checks, and the two must match for the transform stack to stay balanced.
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
				// Worked example: a rib thickness of 15.12 with Scale 3.024 and an item scale of 1
				// gives h = 2.5, a bar 5 high.
				h = RibItem.Rib.Thickness / 2 / Scale / RibItem.Scale;
			}

			ctx.DrawRectangle(Brushes.Yellow, null, new Rect(-15, -h, 30, 2 * h));
			// The black stripes span -10..0 and 5..15. Yellow remains at -15..-10 and 0..5.
			ctx.DrawRectangle(Brushes.Black, null, new Rect(-10, -h, 10, 2 * h));
			ctx.DrawRectangle(Brushes.Black, null, new Rect(5, -h, 10, 2 * h));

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
			// The box is fixed and does not depend on h or on the rotation.
			return new Rect(-15, -5, 30, 10);
		}

		public override IRibItemTemplate Copy()
		{
			return new MineEscapeway();
		}

		public override int Code => 150;

		public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayEmergencyExitMode.ModeId) && base.IsVisible;

		public override string OriginalDisplayName => !IoC.LanguageIsEnglish ? "Общешахтный запасный выход" : "Mine escapeway";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override Guid? CreationModeId => GeneralObjectDisplayModeId;

		public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/mine_escapeway_16.png", UriKind.RelativeOrAbsolute);

		public override double Scale => 3.024;
	}
}
