/*
 * Paints a dark red dust cloud over ground, reusing the gas and ground geometries from
 * BlastingTemplate. Value reports MassBlasting.IdValue as the component type.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class MassBlastingTemplate : AirComponentTemplate
   {
      public override IRibItemTemplate Copy()
      {
         return new MassBlastingTemplate();
      }

      public override int Code => 151;

      public override void OnRender(DrawingContext ctx)
      {
         Pen backgroundCirclePen = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black), 0.5);

         // One dark red brush fills the gas geometry and all four circles. None of them has a pen,
         // so where they overlap they merge into one shape.
         SolidColorBrush dust = Brushes.DarkRed;

         // Background
         ctx.DrawEllipse(Brushes.White, backgroundCirclePen, new Point(), 10, 10);

         //Gas
         ctx.DrawGeometry(dust, null, BlastingTemplate.GasGeometry);

         ctx.DrawEllipse(dust, null, new Point(-1.75, -4), 3.5, 3.5);

         // sqrt0 = 2.5 / 2 = 1.25, so this circle is centred at (-5, -2.5) with radius 2.5.
         double sqrt0 = Math.Sqrt(6.25) / 2;
         ctx.DrawEllipse(dust, null, new Point(-3.75 - sqrt0, -1.25 - sqrt0), 2.5, 2.5);

         // sqrt1 = 2 / 2 = 1, which gives a centre of (4.75, -2.25) and a radius of 2.
         double sqrt1 = Math.Sqrt(4) / 2;
         ctx.DrawEllipse(dust, null, new Point(3.75 + sqrt1, -1.25 - sqrt1), 2, 2);

         ctx.DrawEllipse(dust, null, new Point(2, -3.5), 2.5, 2.5);

         // The ground parts are drawn last so they lie over the dust.
         ctx.DrawGeometry(Brushes.Black, null, BlastingTemplate.LeftGroundPart);

         ctx.DrawGeometry(Brushes.Black, null, BlastingTemplate.RightGroundPart);
      }

      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return MassBlasting.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
