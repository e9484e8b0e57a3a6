/*
 * Builds one frozen vector icon per type and uses it for both the rendering and the property
 * lookup defined by AirComponentTemplate. The static constructor parses path data into
 * GeometryDrawings, freezes each one and stacks them in a DrawingGroup in paint order. It then
 * freezes the group, so OnRender only replays that shared group and every instance and every Copy
 * draws the same image. Value answers the component-type query with H2SEmission.IdValue and leaves
 * every other property name to the base class.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class H2SEmissionTemplate : AirComponentTemplate
   {
      /// <summary>
      /// Shared by all instances and assigned only in the static constructor. It is frozen there,
      /// so it cannot be changed afterwards and can be drawn from any thread.
      /// </summary>
      private static readonly DrawingGroup _drawing;

      /// <summary>
      /// Runs once, before the type is first used. Children of a DrawingGroup paint in the order
      /// they are added, so the background circle must go in first and the black shapes after it,
      /// or the white fill would hide them.
      /// </summary>
      static H2SEmissionTemplate()
      {
         _drawing = new DrawingGroup();

         // Background
         GeometryDrawing backgroundCircle = new GeometryDrawing
         {
            Brush = Brushes.White,
            Pen = RenderCache.Pen(Brushes.Black, 0.5),
            Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")
         };
         // The path is a closed circle of radius 10 around the origin, passing through (0,-10),
         // (10,0), (0,10) and (-10,0). With the 0.5 pen its outer edge reaches 10.25. F1 selects
         // the Nonzero fill rule.
         backgroundCircle.Freeze();
         _drawing.Children.Add(backgroundCircle);

         GeometryDrawing icon = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M -2.71772,-0.666641L -2.71772,-4.24152C -2.71772,-4.31096 -2.68439,-4.38249 -2.61772,-4.4561C -2.55106,-4.52971 -2.47328,-4.56651 -2.3844,-4.56651C -2.30384,-4.56651 -2.22815,-4.53838 -2.15732,-4.48214C -2.08649,-4.42589 -2.05107,-4.34499 -2.05107,-4.23944L -2.05107,4.23944C -2.05107,4.34499 -2.08232,4.42763 -2.14482,4.48735C -2.20732,4.54012 -2.28718,4.56651 -2.3844,4.56651C -2.42467,4.56651 -2.50245,4.54012 -2.61772,4.48735C -2.68439,4.43596 -2.71772,4.35332 -2.71772,4.23944L -2.71772,1.90735e-006L -5.91761,1.90735e-006L -5.91761,4.23944C -5.91761,4.3436 -5.94886,4.42624 -6.01136,4.48735C -6.07385,4.54012 -6.15371,4.56651 -6.25093,4.56651C -6.29121,4.56651 -6.36898,4.54012 -6.48426,4.48735C -6.55092,4.43596 -6.58425,4.35332 -6.58425,4.23944L -6.58425,-4.23944C -6.58425,-4.31027 -6.55092,-4.38249 -6.48426,-4.4561C -6.41759,-4.52971 -6.33982,-4.56651 -6.25093,-4.56651C -6.17038,-4.56651 -6.09469,-4.53838 -6.02386,-4.48214C -5.95302,-4.42589 -5.91761,-4.34568 -5.91761,-4.24152L -5.91761,-0.666641L -2.71772,-0.666641 Z")
         };
         // This shape lies within x -6.58..-2.05 and y -4.57..4.57, in the left part of the
         // circle. It has a brush and no pen, so it is filled without a stroke.
         icon.Freeze();
         _drawing.Children.Add(icon);

         GeometryDrawing unitName = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M 1.20475,6L -1.1315,6C -1.17817,6 -1.22359,5.97917 -1.26775,5.9375C -1.30442,5.89417 -1.32275,5.845 -1.29525,5.6975L 0.817248,2.47375L 0.898498,2.32125L 0.955998,2.18625C 0.986831,2.09292 1.00225,1.99708 1.00225,1.89875C 1.00225,1.63792 0.897248,1.41667 0.687248,1.235C 0.594748,1.1525 0.485581,1.08604 0.359748,1.03562C 0.233915,0.985209 0.106831,0.959999 -0.0215021,0.959999C -0.198169,0.959999 -0.36296,1.00792 -0.515877,1.10375C -0.668794,1.19958 -0.792335,1.36333 -0.952752,1.685L -1.06025,1.71875C -1.11442,1.71875 -1.16129,1.70167 -1.20088,1.6675C -1.24046,1.63333 -1.26025,1.58833 -1.26025,1.5325L -1.249,1.46375C -1.14067,1.15542 -0.972335,0.92375 -0.744002,0.768751C -0.540669,0.629583 -0.305669,0.559999 -0.0390021,0.559999C 0.328498,0.559999 0.657248,0.686666 0.947248,0.940001C 1.25058,1.20583 1.40225,1.52333 1.40225,1.8925C 1.40225,2.01917 1.38308,2.14313 1.34475,2.26437C 1.30641,2.38563 1.23975,2.525 1.14475,2.6825L -0.764002,5.6L 1.20475,5.6C 1.25141,5.6 1.29558,5.62125 1.33725,5.66375C 1.37891,5.70625 1.39975,5.75167 1.39975,5.8C 1.39975,5.84833 1.38287,5.89375 1.34912,5.93625C 1.31537,5.97875 1.26725,6 1.20475,6 Z")
         };
         // This shape spans about x -1.32..1.40 and y 0.56..6, so it reaches below the lowest
         // point of the icon shape at 4.57.
         unitName.Freeze();
         _drawing.Children.Add(unitName);

         // The unitName variable is reused for a second drawing. The first drawing is already in
         // Children, so reassigning the local does not remove it.
         unitName = new GeometryDrawing
         {
            Brush = Brushes.Black,
            Geometry = Geometry.Parse("F1 M 6.51238,-3.98632C 6.53807,-3.94674 6.56203,-3.8825 6.58425,-3.79361C 6.58425,-3.71167 6.54884,-3.63494 6.47801,-3.56341C 6.40718,-3.49189 6.33009,-3.45613 6.24676,-3.45613L 6.06552,-3.51446C 5.73081,-3.74917 5.35513,-3.86653 4.93848,-3.86653L 3.98226,-3.86653C 3.60588,-3.86653 3.29513,-3.73841 3.05,-3.48217C 2.80487,-3.22593 2.6823,-2.9235 2.6823,-2.57491L 2.70105,-2.31658L 2.72814,-2.19367L 2.77397,-2.07701C 2.83091,-1.96451 2.93091,-1.82424 3.07396,-1.65619L 5.97594,1.23121C 6.16621,1.41593 6.30926,1.62703 6.40509,1.86452L 6.45717,2.01244L 6.52175,2.25826L 6.54884,2.40826L 6.54884,2.59575C 6.54884,3.11656 6.37107,3.56238 6.01552,3.9332C 5.63776,4.33319 5.16277,4.53318 4.59057,4.53318L 3.6406,4.53318C 3.09062,4.53318 2.59689,4.37763 2.1594,4.06653L 2.04899,3.94779L 2.01566,3.80196C 2.01566,3.73668 2.04726,3.66446 2.11045,3.5853C 2.17364,3.50613 2.24551,3.46655 2.32607,3.46655L 2.51356,3.52489C 2.85521,3.75266 3.22742,3.86654 3.63019,3.86654L 4.57807,3.86654C 4.92806,3.86654 5.23291,3.73738 5.49262,3.47905C 5.75234,3.22073 5.88219,2.91727 5.88219,2.56867L 5.79053,2.11452C 5.74331,1.96869 5.64609,1.81592 5.49887,1.6562L 2.59481,-1.2312C 2.44203,-1.38259 2.29482,-1.59369 2.15316,-1.86451C 2.06149,-2.09784 2.01566,-2.34158 2.01566,-2.59574C 2.01566,-3.11655 2.19413,-3.56237 2.55106,-3.93319C 2.92882,-4.33318 3.4052,-4.53317 3.98018,-4.53317L 4.94056,-4.53317C 5.16139,-4.53317 5.41103,-4.49324 5.68949,-4.41338C 5.96795,-4.33353 6.21621,-4.21791 6.43426,-4.06652 Z")
         };
         // This second shape sits on the right side, about x 2.02..6.58 and y -4.53..4.53.
         unitName.Freeze();
         _drawing.Children.Add(unitName);

         // Freezing the group after all children are added makes the whole stack read-only. Adding
         // a child after this line would throw.
         _drawing.Freeze();
      }

      /// <summary>
      /// A new instance is a complete copy, because the only drawing state is the static group that
      /// all instances share.
      /// </summary>
      public override IRibItemTemplate Copy()
      {
         return new H2SEmissionTemplate();
      }

      /// <summary>
      /// Fixed number for this class. Each template in this group returns a different one (130,
      /// 131, 132, 137, 151, 190).
      /// </summary>
      public override int Code => 130;

      /// <summary>
      /// Draws the prebuilt group in its own coordinates, centred on the origin. Its position and
      /// scale come from whatever transform ctx already carries.
      /// </summary>
      public override void OnRender(DrawingContext ctx)
      {
         ctx.DrawDrawing(_drawing);
      }


      /// <summary>
      /// String equality here is ordinal and case-sensitive. Any name other than
      /// AirComponentTypeProperty, including one that differs only in case, falls through to
      /// base.Value.
      /// </summary>
      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return H2SEmission.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
