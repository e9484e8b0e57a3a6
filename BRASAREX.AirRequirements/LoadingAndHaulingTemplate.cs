/*
 * Draws its icon at render time. The static constructor builds and freezes geometries for two
 * curved parts. OnRender paints a background circle, a rectangle, those two geometries and two
 * wheels in a fixed order, with each later shape covering earlier ones. Value reports
 * LoadingAndHauling.IdValue for the component-type property.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class LoadingAndHaulingTemplate : AirComponentTemplate
   {
      /// <summary>
      /// Both geometries are static and frozen, so every instance shares the same read-only
      /// objects.
      /// </summary>
      private static readonly StreamGeometry BucketGeometry;
      private static readonly StreamGeometry OreGeometry;

      static LoadingAndHaulingTemplate()
      {
         BucketGeometry = new StreamGeometry();
         OreGeometry = new StreamGeometry();

         using (StreamGeometryContext ctx = BucketGeometry.Open())
         {
            ctx.BeginFigure(new Point(4.700, 1.875), true, true);
            // The end point is 5 units above the start, exactly twice the 2.5 radius, so this arc
            // is a half circle. The closed figure then runs from (9.2, 1.875) back to the start.
            ctx.ArcTo(new Point(4.700, -3.125), new Size(2.5, 2.5), 180, true, SweepDirection.Clockwise, true, true);
            ctx.LineTo(new Point(9.200, 1.875), true, true);
         }
         BucketGeometry.Freeze();

         using (StreamGeometryContext ctx = OreGeometry.Open())
         {
            ctx.BeginFigure(new Point(4.700, -2.500), true, true);
            // Start and end differ by 4.375 in both x and y, and the radius is 4.375, so the arc
            // is a quarter circle. Closing the figure adds the chord back to the start.
            ctx.ArcTo(new Point(9.075, 1.875), new Size(4.375, 4.375), 90, false, SweepDirection.Clockwise, true, true);
         }
         OreGeometry.Freeze();
      }

      public override IRibItemTemplate Copy()
      {
         return new LoadingAndHaulingTemplate();
      }

      public override int Code => 137;

      public override void OnRender(DrawingContext ctx)
      {
         Pen backgroundCirclePen = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black), 0.5);
         Pen iconLinePen = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black), 0.1);
         //Small pens for small icons (so they look better at small scale)

         // Background
         ctx.DrawEllipse(Brushes.White, backgroundCirclePen, new Point(), 10, 10);

         // Rect takes x, y, width and height. Here y = -5.625 + 3.75 = -1.875, so the rectangle
         // covers x -8.75..1.25 and y -1.875..1.875.
         ctx.DrawRectangle(Brushes.Goldenrod, iconLinePen, new Rect(-8.75, -5.625 + 3.75, 10, 3.75));

         // Bucket
         ctx.DrawGeometry(Brushes.DarkGray, iconLinePen, OreGeometry);
         // Drawn after OreGeometry so the bucket paints over the ore where the two overlap.
         ctx.DrawGeometry(Brushes.Goldenrod, iconLinePen, BucketGeometry);

         // Wheels
         ctx.DrawEllipse(Brushes.Black, iconLinePen, new Point(-5, 0), 2.5, 2.5);
         // Each hub has a 0.83 radius and no pen. It is drawn after its wheel so it stays visible
         // on top.
         ctx.DrawEllipse(Brushes.DarkGray, null, new Point(-5, 0), 0.83, 0.83);

         ctx.DrawEllipse(Brushes.Black, iconLinePen, new Point(1.5, 0), 2.5, 2.5);
         ctx.DrawEllipse(Brushes.DarkGray, null, new Point(1.5, 0), 0.83, 0.83);
      }

      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return LoadingAndHauling.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
