/*
 * Draws a loaded vector drawing over a white circle and reports Miner.IdValue as the component
 * type.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   internal class MinerTemplate : AirComponentTemplate
   {
      /// <summary>
      /// Loaded once, in the static constructor, from an application pack resource. Every instance
      /// draws the same object.
      /// </summary>
      private static readonly DrawingImage _minerDrawing;

      static MinerTemplate()
      {
         _minerDrawing = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/miner.xaml");
      }

      public override IRibItemTemplate Copy()
      {
         return new MinerTemplate();
      }

      public override int Code => 190;

      public override void OnRender(DrawingContext ctx)
      {
         ctx.DrawEllipse(Brushes.White, RenderCache.Pen(Brushes.Black, 0.5), new Point(), 10, 10);
         // Shifts the loaded drawing by (-9, -8), moving its own origin up and to the left of the
         // circle centre.
         TranslateTransform transform = new TranslateTransform(-9, -8);
         transform.Freeze();
         ctx.PushTransform(transform);
         ctx.DrawDrawing(_minerDrawing.Drawing);
         // Pop removes the pushed transform, so anything drawn on ctx afterwards is not shifted.
         ctx.Pop();
      }

      public override object Value(string propertyName)
      {
         if (propertyName == AirComponentTypeProperty)
         {
            return Miner.IdValue;
         }

         return base.Value(propertyName);
      }
   }
}
