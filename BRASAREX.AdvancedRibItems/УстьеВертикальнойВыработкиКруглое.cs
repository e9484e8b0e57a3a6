/*
 * Draws the round opening symbol of a vertical working: a white circle of radius 7.5 with strokes
 * inside it. One stroke is a full diagonal from the lower-left to the upper-right, and the other
 * runs from the centre to the upper-left. One frozen geometry built in the static constructor
 * holds all three figures, and a single pen strokes them. The symbol also enables alignment along
 * a segment, in addition to the general-purpose property.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Схематическое обозначение устья вертикальной выработки круглое
	/// </summary>
	class УстьеВертикальнойВыработкиКруглое:RibItemTemplateBase{
		static readonly StreamGeometry Geometry;

		static УстьеВертикальнойВыработкиКруглое(){
			Geometry=new StreamGeometry();
			using(var ctx=Geometry.Open()){
				ctx.BeginFigure(new Point(-7.5,0),true,true);
				// Two clockwise half-circle arcs meet to form the full circle. Only this first
				// figure is filled, so the circle comes out white.
				ctx.ArcTo(new Point(7.5,0),new Size(7.5,7.5),0,false,SweepDirection.Clockwise,true,true);
				ctx.ArcTo(new Point(-7.5,0),new Size(7.5,7.5),0,false,SweepDirection.Clockwise,true,true);
				// This is a point on the circle at 45°: 7.5/√2 ≈ 5.30, so (±5.30, ±5.30) lies on
				// the radius-7.5 circle.
				double a=7.5/Math.Sqrt(2);
				// This figure and the next are unfilled and open, so they appear only as strokes.
				ctx.BeginFigure(new Point(-a,a),false,false);
				ctx.LineTo(new Point(a,-a),true,false);
				ctx.BeginFigure(new Point(0,0),false,false);
				ctx.LineTo(new Point(-a,-a),true,false);
			}
			Geometry.Freeze();
		}

		public override double OrderIndex{
			get{return 2005;}
		}

		public override void OnRender(DrawingContext ctx){
			var p=RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black,1.0),1.0);
			ctx.DrawGeometry(Brushes.White,p,Geometry);
		}

		public override IRibItemTemplate Copy(){
			return new УстьеВертикальнойВыработкиКруглое();
		}

		public override int Code{
			get{return 78;}
		}

		public override string OriginalDisplayName{
			get{return "Устье вертикальной выработки (круглое)";}
		}

		public override string CategoryName{
			get{return IoC.Language.Text(CommonUITextModule.CommonId);}
		}

		public override Guid? CreationModeId{
			get{return GeneralObjectDisplayModeId;}
		}

		public override ImageSource IconSource{
			get{return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/round_rib_mouth_16.png");}
		}

		public override bool HasPropertyEnabled(string propertyName){
			if(propertyName==IsAlignedAlongSegmentProperty) return true;
			if(propertyName==IsGeneralPurposeProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}
	}
}
