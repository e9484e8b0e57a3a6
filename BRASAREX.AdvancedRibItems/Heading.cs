/*
 * Draws a section-number marker: a white equilateral triangle with a thin black outline, with the
 * item's section number inside it. The triangle is built once in the static constructor, frozen,
 * and shared by every instance. OnRender draws the triangle first and then calls RenderText, so
 * the number is painted on top. RenderText picks a smaller font and a different vertical offset as
 * the number gets longer.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Аварийные ситуации. Обозначение номера участка подготовительного забоя
	/// </summary>
	class Heading:SectionNumber{
		static readonly StreamGeometry _triangleGeometry;

		static Heading(){
			_triangleGeometry=new StreamGeometry();
			using(var ctx=_triangleGeometry.Open()){
				// Height of an equilateral triangle with side 25: 25·sin(60°) ≈ 21.65. The base
				// therefore lies at y ≈ +10.83 and the apex at y ≈ −10.83, with the origin in the
				// middle.
				var h=10*Math.Sin(1.0471975511965976)*2.5; //SIN(ПИ()/3)
				ctx.BeginFigure(new Point(-12.5,h/2),true,true);
				ctx.LineTo(new Point(+12.5,h/2),true,false);
				ctx.LineTo(new Point(+0.0,-h/2),true,false);
			}
			// Freezing makes the shared geometry unmodifiable, so every instance and render pass
			// can reuse the same object.
			_triangleGeometry.Freeze();
		}

		public override void OnRender(DrawingContext ctx){
			if(ctx==null) throw new ArgumentNullException("ctx");
			var p=IoC.RenderCache.Pen(Brushes.Black,0.5,DashStyles.Solid,PenLineCap.Round,PenLineCap.Round);
			ctx.DrawGeometry(Brushes.White,p,_triangleGeometry);
			RenderText(ctx);
		}

		void RenderText(DrawingContext ctx){
			// The text falls back to "1" when there is no RibItem or it returns a null number.
			var sectionNumber=RibItem?.SectionNumber()??"1";
			var typeFace=IoC.RenderCache.Typeface("GOST Type A");
			double fontSize=16;
			// The text's top edge sits this fraction of its height above the origin, which puts
			// short numbers low in the wide part of the triangle. With three or more characters
			// the offset is 0, so the text starts at the origin and lies entirely in the lower
			// half.
			double vShift=0.33; //в долях размера шрифта
			if(sectionNumber.Length>2){
				fontSize=10;
				vShift=0;
			}else if(sectionNumber.Length>1){
				fontSize=12;
				vShift=0.15; //в долях размера шрифта
			}
			var t=IoC.RenderCache.FormattedText(sectionNumber,typeFace,fontSize,Brushes.Black,0,double.MaxValue,TextAlignment.Left);
			var g=IoC.RenderCache.FormattedTextGeometry(t,new Point((-t.Width/2),(-t.Height*vShift)));
			ctx.DrawGeometry(Brushes.Black,null,g);
		}

		public override IRibItemTemplate Copy(){
			return new Heading();
		}
		
		public override int Code{
			get{return 147;}
		}
		
		public override string OriginalDisplayName{
			get{
				if(IoC.LanguageIsEnglish) return "Heading number";
				return "Номер участка подготовительного";
			}
		}
		
		public override ImageSource IconSource{
			get{return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/heading_16.png");}
		}
	}
}
