/*
 * Draws a rectangular shaft-mouth symbol: a 17.5×15 white rectangle centred on the origin, with
 * its upper-left triangle filled black. The triangle is cut along the diagonal from the top-right
 * corner to the bottom-left corner. Both shapes use the same 1-unit black pen. The triangle is
 * built once in the static constructor and frozen for shared use. The symbol uses the
 * general-purpose property, the general-object creation mode, and scale 1.512.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Схематическое обозначение устья вертикального ствола (прямоугольное)
	/// </summary>
	class УстьеВертикальногоСтволаПрямоугольное:RibItemTemplateBase{
		static readonly StreamGeometry CornerGeometry;

		static УстьеВертикальногоСтволаПрямоугольное(){
			CornerGeometry=new StreamGeometry();
			using(var ctx=CornerGeometry.Open()){
				ctx.BeginFigure(new Point(-8.75,-7.5),true,true);
				ctx.LineTo(new Point(8.75,-7.5),true,true);
				ctx.LineTo(new Point(-8.75,7.5),true,true);
			}
			CornerGeometry.Freeze();
		}

		public override double OrderIndex{
			get{return 2004;}
		}

		public override int Code{
			get{return 71;}
		}

		public override string OriginalDisplayName{
			get{return "Устье и сечение вертикального ствола (прямоугольное)";}
		}

		public override string CategoryName{
			get{return IoC.Language.Text(CommonUITextModule.CommonId);}
		}

		public override Guid? CreationModeId{
			get{return GeneralObjectDisplayModeId;}
		}

		public override ImageSource IconSource{
			get{return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/gesenk.png");}
		}

		public override IRibItemTemplate Copy(){
			return new УстьеВертикальногоСтволаПрямоугольное();
		}

		public override double Scale{
			get{return 1.512;}
		}

		public override void OnRender(DrawingContext ctx){
			var p=RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black,1.0),1.0);
			ctx.DrawRectangle(Brushes.White,p,new Rect(-8.75,-7.5,17.5,15));
			// The triangle is drawn after the rectangle so its black fill covers the white.
			// Stroking it with the same pen also outlines the diagonal.
			ctx.DrawGeometry(Brushes.Black,p,CornerGeometry);
		}

		public override bool HasPropertyEnabled(string propertyName){
			if(propertyName==IsGeneralPurposeProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}
	}
}
