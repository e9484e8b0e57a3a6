/*
 * Defines the picket rib item template, drawn as a white circle of radius 10 with the label ПК
 * centred inside in the GOST Type A typeface. Its icon comes from its own rendering rather than a
 * packed image, and it is not marked as GOST. It starts disabled and, when enabled, exposes the
 * general-purpose property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class Picket : RibItemTemplateBase
	{

		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		public override IRibItemTemplate Copy()
		{
			return new Picket();
		}

		public override int Code
		{
			get
			{
				return 216;
			}
		}

		public override bool GOST
		{
			get
			{
				return false;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Picket";
				}
				return "Пикет";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return CreateIconFromRendering();
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			// Throws for a null context before any drawing starts.
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}
			Pen pen = IoC.RenderCache.Pen(Brushes.Black, 1);
			ctx.DrawEllipse(Brushes.White, pen, new Point(), 10, 10);
			// A new FormattedText, typeface and text geometry are built on every render call, and
			// the geometry is frozen before it is drawn.
			FormattedText formattedText = new FormattedText("ПК", CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("GOST Type A"), 10, Brushes.Black);
			formattedText.TextAlignment = TextAlignment.Center;
			formattedText.SetFontWeight(FontWeights.Medium);
			Geometry geometry = RibItemTemplateBase.RenderCache.FormattedTextGeometry(formattedText, new Point(0.0, -5.5));
			geometry.Freeze();
			ctx.DrawGeometry(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black), null, geometry);
		}

		public override bool IsDisabledByDefault
		{
			get
			{
				return true;
			}
		}

		public override Rect Perimeter()
		{
			// Reports a 15 by 15 box spanning x -7.5 to 7.5 and y -5.5 to 9.5.
			return new Rect(-7.5, -5.5, 15.0, 15.0);
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled)
			{
				return false;
			}
			// A disabled item returns false above; otherwise the general-purpose flag is forced on
			// and other names defer to the base.
			if (propertyName == IsGeneralPurposeProperty)
			{
				return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.CommonId);
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return new Guid?(RibItemTemplateBase.GeneralObjectDisplayModeId);
			}
		}
	}

}
