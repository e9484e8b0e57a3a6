/*
 * Builds once a frozen icon from a white circle and seven grey rounded shapes, and replays it on
 * each render. The static constructor parses each path, freezes it and appends it to a
 * DrawingGroup in paint order, so later parts cover earlier ones where they overlap. The group is
 * frozen last and shared by all instances. Value maps the component-type property to
 * People.IdValue and passes other names to the base class.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class PeopleTemplate : AirComponentTemplate
   {
      /// <summary>
      /// Assigned once in the static constructor and frozen, so the same read-only group serves
      /// every instance.
      /// </summary>
      private static readonly DrawingGroup _drawing;

      static PeopleTemplate()
      {
         _drawing = new DrawingGroup();

         // Background
         GeometryDrawing backgroundCircle = new GeometryDrawing
         {
            Brush = Brushes.White,
            Pen = RenderCache.Pen(Brushes.Black, 0.5),
            Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")
         };
         // The same radius-10 circle around the origin as in the other templates. It goes in first
         // so the grey parts paint over its white fill.
         backgroundCircle.Freeze();
         _drawing.Children.Add(backgroundCircle);

         // Each grey part requests an opaque RGB (100,100,100) brush from RenderCache. The head
         // path is a rounded rectangle spanning x -2.5..2.5 and y -4.67..2.33, with corner radius
         // 1.
         GeometryDrawing head = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M -1.5,-4.67449L 1.5,-4.67449C 2.05228,-4.67449 2.5,-4.22678 2.5,-3.67449L 2.5,1.32551C 2.5,1.87779 2.05228,2.32551 1.5,2.32551L -1.5,2.32551C -2.05228,2.32551 -2.5,1.87779 -2.5,1.32551L -2.5,-3.67449C -2.5,-4.22678 -2.05228,-4.67449 -1.5,-4.67449 Z")
         };
         head.Freeze();
         _drawing.Children.Add(head);

         // bodyLeft and bodyRight mirror each other about x = 0. Each is 1.5 wide, runs from y -5
         // to 2, and has fully rounded ends.
         GeometryDrawing bodyLeft = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M -3.5,-5L -3.5,-5C -3.08579,-5 -2.75,-4.66421 -2.75,-4.25L -2.75,1.25C -2.75,1.66422 -3.08579,2 -3.5,2L -3.5,2C -3.91421,2 -4.25,1.66422 -4.25,1.25L -4.25,-4.25C -4.25,-4.66421 -3.91421,-5 -3.5,-5 Z")
         };
         bodyLeft.Freeze();
         _drawing.Children.Add(bodyLeft);

         // lowerLipLeft and lowerLipRight are 2-wide bars from y 0.5 to 8.5, centred at x -1.5 and
         // 1.5 and mirrored about x = 0.
         GeometryDrawing lowerLipLeft = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M -1.5,0.500002L -1.5,0.500002C -0.947715,0.500002 -0.5,0.947716 -0.5,1.5L -0.5,7.5C -0.5,8.05228 -0.947715,8.5 -1.5,8.5L -1.5,8.5C -2.05228,8.5 -2.5,8.05228 -2.5,7.5L -2.5,1.5C -2.5,0.947716 -2.05228,0.500002 -1.5,0.500002 Z")
         };
         lowerLipLeft.Freeze();
         _drawing.Children.Add(lowerLipLeft);

         GeometryDrawing lowerLipRight = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M 1.5,0.5L 1.5,0.5C 2.05228,0.5 2.5,0.947716 2.5,1.5L 2.5,7.5C 2.5,8.05228 2.05228,8.5 1.5,8.5L 1.5,8.5C 0.947715,8.5 0.5,8.05228 0.5,7.5L 0.5,1.5C 0.5,0.947716 0.947715,0.5 1.5,0.5 Z")
         };
         lowerLipRight.Freeze();
         _drawing.Children.Add(lowerLipRight);

         GeometryDrawing bodyRight = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M 3.5,-5L 3.5,-5C 3.91421,-5 4.25,-4.66422 4.25,-4.25L 4.25,1.25C 4.25,1.66421 3.91421,2 3.5,2L 3.5,2C 3.08579,2 2.75,1.66421 2.75,1.25L 2.75,-4.25C 2.75,-4.66422 3.08579,-5 3.5,-5 Z")
         };
         bodyRight.Freeze();
         _drawing.Children.Add(bodyRight);

         // The arms bar spans x -4..4 and y -5.05..-3.55, crossing the tops of both body parts.
         GeometryDrawing arms = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Geometry = Geometry.Parse("F1 M -4,-4.29687L -4,-4.29687C -4,-4.71109 -3.66421,-5.04687 -3.25,-5.04687L 3.25,-5.04687C 3.66422,-5.04687 4,-4.71109 4,-4.29687L 4,-4.29687C 4,-3.88266 3.66422,-3.54687 3.25,-3.54687L -3.25,-3.54687C -3.66421,-3.54687 -4,-3.88266 -4,-4.29687 Z")
         };
         arms.Freeze();
         _drawing.Children.Add(arms);

         // A circle of radius 2 centred at (0, -6.5). It is the only part with a pen, and its 0.5
         // white stroke separates it from the grey shapes it touches.
         GeometryDrawing eyes = new GeometryDrawing
         {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100)),
            Pen = RenderCache.Pen(Brushes.White, 0.5),
            Geometry = Geometry.Parse("F1 M 3.10441e-009,-8.5C 1.10457,-8.5 2,-7.60456 2,-6.5C 2,-5.39543 1.10457,-4.5 3.10441e-009,-4.5C -1.10457,-4.5 -2,-5.39543 -2,-6.5C -2,-7.60456 -1.10457,-8.5 3.10441e-009,-8.5 Z")
         };
         // Added last so it paints over the arms bar and the top of the head, both of which it
         // overlaps between y -5.05 and -4.5.
         eyes.Freeze();
         _drawing.Children.Add(eyes);

         // Freezing the group fixes the list of children and their order.
         _drawing.Freeze();
      }

      /// <summary>
      /// A fresh instance is a full copy, because all drawing state is static.
      /// </summary>
      public override IRibItemTemplate Copy()
      {
         return new PeopleTemplate();
      }

      public override int Code => 132;

      public override void OnRender(DrawingContext ctx)
      {
         // Replays the shared group centred on the origin, using the transform ctx already
         // carries.
         ctx.DrawDrawing(_drawing);
      }


      /// <summary>
      /// Only an exact, case-sensitive match of AirComponentTypeProperty returns People.IdValue.
      /// Any other name goes to base.Value.
      /// </summary>
      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return People.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
