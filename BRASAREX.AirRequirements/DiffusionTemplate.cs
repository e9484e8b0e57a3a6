/*
 * Defines a template whose icon is a white outlined circle with a drawing loaded from a XAML
 * resource, both rendered in OnRender.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
	internal class DiffusionTemplate : AirComponentTemplate
	{
		private static DrawingImage _diffusionDrawing;

		static DiffusionTemplate()
		{
			// Loaded once in the static constructor and shared by all instances.
			_diffusionDrawing = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/diffusion.xaml");
		}

		public override IRibItemTemplate Copy()
		{
			return new DiffusionTemplate();
		}

		public override int Code
		{
			get
			{
				return 154;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			ctx.DrawEllipse(Brushes.White, IoC.RenderCache.Pen(Brushes.Black, 0.5), default(Point), 10, 10);
			TranslateTransform tt = new TranslateTransform(-8, -8);
			tt.Freeze();
			// The translation moves the loaded drawing's origin to (−8, −8) around the circle's
			// centre, and Pop removes it so later drawing on ctx is not shifted.
			ctx.PushTransform(tt);
			ctx.DrawDrawing(_diffusionDrawing.Drawing);
			ctx.Pop();
		}

		public override object Value(string propertyName)
		{
			if (propertyName == RibItemTemplateBase.AirComponentTypeProperty)
			{
				return Diffusion.IdValue;
			}
			return base.Value(propertyName);
		}
	}
}
