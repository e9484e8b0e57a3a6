/*
 * Builds once a frozen icon from a white circle and three letter shapes, the N, O and subscript x
 * named in its comments, and replays it on every render. The static constructor parses each path,
 * freezes it and adds it to a DrawingGroup whose add order is the paint order. Freezing the group
 * last makes the shared static read-only. Copy, OnRender and Value follow the same pattern as the
 * other templates, and Value returns NOxEmission.IdValue for the component-type property.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class NOxEmissionTemplate : AirComponentTemplate
   {
      /// <summary>
      /// Static, assigned only here and frozen, so every instance shares one read-only drawing.
      /// </summary>
      private static readonly DrawingGroup _drawing;

      static NOxEmissionTemplate()
      {
         _drawing = new DrawingGroup();

         // Background
         GeometryDrawing backgroundCircle = new GeometryDrawing
         {
            Brush = Brushes.White,
            Pen = RenderCache.Pen(Brushes.Black, 0.5),
            Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")
         };
         // The circle path passes through (0,-10), (10,0), (0,10) and (-10,0), giving a radius-10
         // circle around the origin. It is added first so the letters paint over its white fill.
         backgroundCircle.Freeze();
         _drawing.Children.Add(backgroundCircle);

         // N
         GeometryDrawing capitalLetterN = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M -2.33332,4.20819C -2.33332,4.26513 -2.36665,4.34499 -2.43332,4.44777C -2.50415,4.50471 -2.58193,4.53318 -2.66664,4.53318L -2.82706,4.4936L -2.95622,4.3436L -6.19986,-2.77699L -6.19986,4.20819C -6.19986,4.31236 -6.23111,4.3943 -6.2936,4.45402C -6.3561,4.50679 -6.43596,4.53318 -6.53318,4.53318C -6.57345,4.53318 -6.65123,4.50749 -6.7665,4.4561C -6.83317,4.40332 -6.8665,4.32069 -6.8665,4.20819L -6.8665,-4.24152C -6.8665,-4.31096 -6.83421,-4.38249 -6.76963,-4.4561C -6.70505,-4.52971 -6.6304,-4.56651 -6.54568,-4.56651C -6.49429,-4.56651 -6.44151,-4.55366 -6.38735,-4.52797C -6.33319,-4.50227 -6.28944,-4.45262 -6.2561,-4.37901L -2.99997,2.66658L -2.99997,-4.2436C -2.99997,-4.31305 -2.96663,-4.38422 -2.89997,-4.45713C -2.83331,-4.53005 -2.75553,-4.56651 -2.66664,-4.56651C -2.58609,-4.56651 -2.5104,-4.53838 -2.43957,-4.48214C -2.36874,-4.42589 -2.33332,-4.34568 -2.33332,-4.24152L -2.33332,4.20819 Z")
         };
         // The N is filled black with no stroke and spans x -6.87..-2.33.
         capitalLetterN.Freeze();
         _drawing.Children.Add(capitalLetterN);

         // O
         GeometryDrawing capitalLetterO = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M 3.53314,2.5895C 3.53314,3.12142 3.34357,3.57835 2.96441,3.96028C 2.58526,4.34221 2.12625,4.53318 1.58738,4.53318L 0.939482,4.53318C 0.443666,4.53318 -0.00354139,4.34534 -0.402139,3.96966C -0.800736,3.59398 -1.00003,3.13392 -1.00003,2.5895L -1.00003,-2.58949C -1.00003,-3.10753 -0.812541,-3.56099 -0.437554,-3.94986C -0.0625672,-4.33874 0.396445,-4.53318 0.939482,-4.53318L 1.58738,-4.53318C 2.11652,-4.53318 2.57311,-4.3443 2.95712,-3.96653C 3.34114,-3.58876 3.53314,-3.12975 3.53314,-2.58949L 3.53314,2.5895 Z M 2.8665,2.577L 2.8665,-2.57699C 2.8665,-2.92976 2.74081,-3.23287 2.48943,-3.48634C 2.23805,-3.7398 1.93598,-3.86653 1.58321,-3.86653L 0.943648,-3.86653C 0.590883,-3.86653 0.289851,-3.74084 0.0405544,-3.48946C -0.208743,-3.23808 -0.333391,-2.93393 -0.333391,-2.57699L -0.333391,2.577C -0.333391,2.9256 -0.204576,3.22767 0.0530539,3.48322C 0.310684,3.73876 0.607549,3.86654 0.943648,3.86654L 1.58321,3.86654C 1.92764,3.86654 2.22763,3.74397 2.48318,3.49884C 2.73873,3.25371 2.8665,2.94643 2.8665,2.577 Z")
         };
         // The O path holds two closed subfigures, an outer one and a smaller one inside it, under
         // the F1 (Nonzero) fill rule. The O spans x -1.0..3.53.
         capitalLetterO.Freeze();
         _drawing.Children.Add(capitalLetterO);

         // SUBSCRIPT X
         GeometryDrawing subscriptX = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M 5.785,4.07625L 6.73875,5.81625C 6.73875,5.86208 6.71792,5.90542 6.67625,5.94625C 6.63458,5.98208 6.58625,6 6.53125,6C 6.45875,6 6.40417,5.96667 6.3675,5.9L 5.5625,4.48L 4.7575,5.9L 4.6875,5.97375L 4.59,6C 4.5325,6 4.48417,5.98208 4.445,5.94625C 4.40583,5.91042 4.38625,5.86542 4.41375,5.71625L 5.34,4.08L 4.41375,2.375L 4.38625,2.27125C 4.38625,2.22375 4.40583,2.18 4.445,2.14C 4.48417,2.1 4.53375,2.08 4.59375,2.08C 4.66625,2.08 4.72083,2.11458 4.7575,2.18375L 5.5625,3.68L 6.3675,2.185L 6.4375,2.10875L 6.535,2.08C 6.5925,2.08 6.64083,2.09875 6.68,2.13625C 6.71917,2.17375 6.73875,2.22042 6.71125,2.37625L 5.785,4.07625 Z")
         };
         // The subscript sits lower than the letters: it spans y 2.08..6, while N and O span about
         // -4.57..4.53. Because y grows downward, this places it near their bottom edge.
         subscriptX.Freeze();
         _drawing.Children.Add(subscriptX);

         // After this line no child can be added or changed.
         _drawing.Freeze();
      }

      /// <summary>
      /// A fresh instance is a full copy, because the only drawing state is the shared static
      /// group.
      /// </summary>
      public override IRibItemTemplate Copy()
      {
         return new NOxEmissionTemplate();
      }

      public override int Code => 131;

      /// <summary>
      /// Drawn in template coordinates centred on the origin. Placement comes from the transform
      /// already on ctx.
      /// </summary>
      public override void OnRender(DrawingContext ctx)
      {
         ctx.DrawDrawing(_drawing);
      }


      /// <summary>
      /// Only an exact, case-sensitive match of AirComponentTypeProperty returns
      /// NOxEmission.IdValue. Other names fall through to base.Value.
      /// </summary>
      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return NOxEmission.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
