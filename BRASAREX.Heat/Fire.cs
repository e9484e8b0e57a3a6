/*
 * Draws the fire symbol as a white circle of radius 10 with FireElement's flame painted over it.
 * It identifies the symbol to the heat model by code and display name, at 1.8 times the view
 * scale.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Пожар
	/// </summary>
	class Fire : HeatModelSource
	{
		public const int CodeValue = 83;

		public override void OnRender(DrawingContext ctx)
		{
			Pen penBlack = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 0.5);
			ctx.DrawEllipse(Brushes.White, penBlack, new Point(0, 0), 10, 10);
			// Called after the circle, so the flame lands on top of the white fill.
			FireElement.RenderFire(ctx);
		}

		public override Rect Perimeter()
		{
			// The reported box spans x from -7.5 to 7.5 and y from -5.5 to 9.5.
			return new Rect(-7.5, -5.5, 15, 15);
		}

		/// <summary>
		/// Масштаб, во сколько раз увеличивается элемент при переходе из мира в экран
		/// </summary>
		public override double Scale
		{
			get { return 1.8 * HeatModelView.Scale; }
		}

		public override IRibItemTemplate Copy()
		{
			return new Fire();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName =>
			IoC.LanguageIsEnglish ? "Fire" : "Пожар";

		public override ImageSource IconSource =>
			UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/fire_16.png", UriKind.RelativeOrAbsolute);
	}
}
