/*
 * Draws a round shaft-mouth symbol: a circle of radius 8.75 whose upper-left half is black and
 * lower-right half white, with a 1-unit black outline. The black half comes from a triangle built
 * once in the static constructor and clipped to the circle. The symbol enables the general-purpose
 * property, uses the general-object creation mode, and is drawn at scale 1.512.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Схематическое обозначение устья вертикального ствола (круглое)
	/// </summary>
	class УстьеВертикальногоСтволаКруглое:RibItemTemplateBase{
		static readonly StreamGeometry Geometry;

		static УстьеВертикальногоСтволаКруглое(){
			Geometry=new StreamGeometry();
			using(var ctx=Geometry.Open()){
				// The triangle runs along the diagonal from the top-right corner to the
				// bottom-left corner of the 17.5 square. Clipped to the inscribed circle, it
				// becomes exactly half of the disc.
				ctx.BeginFigure(new Point(-8.75,-8.75),true,true);
				ctx.LineTo(new Point(8.75,-8.75),true,true);
				ctx.LineTo(new Point(-8.75,8.75),true,true);
			}
			Geometry.Freeze();
		}

		public override double OrderIndex{
			get{return 2003;}
		}

		public override int Code{
			get{return 36;}
		}

		public override string OriginalDisplayName{
			get{return "Устье и сечение вертикального ствола (круглое)";}
		}

		public override void OnRender(DrawingContext ctx){
			// The clip keeps the white square and black triangle inside the circle. Pop removes
			// the clip before the outline is drawn, so the outline's stroke is not cut in half.
			ctx.PushClip(new EllipseGeometry(new Point(),8.75,8.75));
			ctx.DrawRectangle(Brushes.White,null,new Rect(-8.75,-8.75,17.5,17.5));
			ctx.DrawGeometry(Brushes.Black,null,Geometry);
			ctx.Pop();
	
			var p=RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black,1.0),1.0);
			ctx.DrawEllipse(null,p,new Point(),8.75,8.75);
		}

		public override bool HasPropertyEnabled(string propertyName){
			if(propertyName==IsGeneralPurposeProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy(){
			return new УстьеВертикальногоСтволаКруглое();
		}

		public override string CategoryName{
			get{return IoC.Language.Text(CommonUITextModule.CommonId);}
		}

		public override Guid? CreationModeId{
			get{return GeneralObjectDisplayModeId;}
		}

		public override double Scale{
			get{return 1.512;}
		}

		public override ImageSource IconSource{
			get{return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a36.png");}
		}
	}
}
