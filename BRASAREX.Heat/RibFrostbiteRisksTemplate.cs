/*
 * Pre-render step that works only while the frostbite risks display mode is on. It recolours a
 * rib's inner pen with the colour of the first frostbite risk range that contains the rib's
 * frostbite index.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class RibFrostbiteRisksTemplate : RibPreRenderTemplateBase
    {
        public override double OrderIndex { get { return 5.1; } }

        public override void Render(IRib rib, System.Windows.Media.DrawingContext ctx)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            if (!Scene.HasDisplayModeEnabled(DisplayRibsFrostbiteRisksMode.ModeId)) return;

            var frostbiteIndexValue = RibHeatProperties.FrostbiteIndex(rib);
            var colors = HeatPhysicsHelper.FrostbiteRisks;
            // Each range is half-open, and a missing bound means no limit on that side. For
            // example, with ranges 0 to 10 and 10 to 20, an index of 10 falls in the second. If no
            // range matches, the pen is left unchanged.
            foreach (var c in colors)
            {
                //Пробуем найти диапазон для этого ребра
                if (c.MinBoundaryValue != null)
                {
                    if (frostbiteIndexValue.CompareTo(c.MinBoundaryValue.Value) < 0) continue;
                }

                if (c.MaxBoundaryValue != null)
                {
                    if (frostbiteIndexValue.CompareTo(c.MaxBoundaryValue.Value) >= 0) continue;
                }

                //Раскрашиваем ребра, которые удовлетворяют запросу
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(c.Color));
                return;
            }
        }
    }
}
