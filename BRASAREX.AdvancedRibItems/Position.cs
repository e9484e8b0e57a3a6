/*
 * Draws a position marker: a 25×25 white square with a thin black outline, centred on the origin,
 * with the item's section number centred inside it. The font drops from 23 to 18 for two-character
 * numbers and to 12 for three or more, so longer numbers stay within the square.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Аварийные ситуации. Обозначение номер позиции
	/// </summary>
	class Position:SectionNumber{
		public override void OnRender(DrawingContext ctx){
			if(ctx==null) throw new ArgumentNullException("ctx");
			var p=IoC.RenderCache.Pen(Brushes.Black,0.5);
			ctx.DrawRectangle(Brushes.White,p,new Rect(-12.5,-12.5,25,25));
			RenderText(ctx);
		}

		void RenderText(DrawingContext ctx){
			var sectionNumber=RibItem?.SectionNumber()??"1";
			var typeFace=IoC.RenderCache.Typeface("GOST Type A");
			double fontSize=23;
			if(sectionNumber.Length>2) fontSize=12;
			else if(sectionNumber.Length>1) fontSize=18;
			var t=IoC.RenderCache.FormattedText(sectionNumber,typeFace,fontSize,Brushes.Black,0,double.MaxValue,TextAlignment.Left);
			// Shifting by half the text's width and height puts the text's centre on the origin,
			// which is also the centre of the square.
			var g=IoC.RenderCache.FormattedTextGeometry(t,new Point((-t.Width/2),(-t.Height/2)));
			ctx.DrawGeometry(Brushes.Black,null,g);
		}

		public override IRibItemTemplate Copy(){
			return new Position();
		}

		public override int Code{
			get{return 148;}
		}

		public override string OriginalDisplayName{
			get{
				if(IoC.LanguageIsEnglish) return "Emergency response plan's position";
				return "Номер позиции по плану ликвидации аварий";
			}
		}

		public override ImageSource IconSource{
			get{return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/position_16.png");}
		}
	}
}
