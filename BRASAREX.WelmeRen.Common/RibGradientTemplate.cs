/*
 * Colors a rib's inner pen with a gradient running from its start node to its end node. Each end
 * gets a color from RibColorTemplate.ValueColor, using that node's displayed value and the
 * subclass's range and color schema. Nothing is drawn if the rib ignores color templates or the
 * scene does not have the subclass's display mode turned on.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibGradientTemplate : RibPreRenderTemplateBase
    {
        protected abstract Guid DisplayModeId { get; }
        
        protected abstract double MaxValue { get; }

        protected abstract double MinValue { get; }
        
        protected abstract int ColorSchema { get; }

        protected abstract double DisplayedValue(IRibEndNode ribEndNode);
        
        /// <summary>
        /// Fixes where this template falls among the rib pre-render templates.
        /// </summary>
        public override double OrderIndex => 5.1;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib.IgnoresColorTemplates) return;

            if (!Scene.HasDisplayModeEnabled(DisplayModeId)) return;

            var fromValue = DisplayedValue(rib.FromNode);
            var toValue = DisplayedValue(rib.ToNode);

            var maxValue = MaxValue;
            var minValue = MinValue;

            // Absolute mapping with the node locations as end points makes the gradient follow the
            // rib in scene coordinates, whatever the direction of the rib.
            var gradientBrush = new LinearGradientBrush
            {
                MappingMode = BrushMappingMode.Absolute, StartPoint = rib.FromNode.Location, 
                EndPoint = rib.ToNode.Location
            };
            
            gradientBrush.GradientStops.Add(new GradientStop
            {
                Offset = 0, Color = RibColorTemplate.ValueColor(fromValue, maxValue, minValue, ColorSchema)
            });
            
            gradientBrush.GradientStops.Add(new GradientStop
            {
                Offset = 1, Color = RibColorTemplate.ValueColor(toValue, maxValue, minValue, ColorSchema)
            });
            
            // Freezing makes the brush unchangeable before it is handed to the render cache.
            gradientBrush.Freeze();

            // The cache builds a pen from the rib's current inner pen and the new brush, and the
            // result replaces the inner pen on the rib.
            rib.InnerPen = RenderCache.Pen(rib.InnerPen, gradientBrush);
        }
    }
}
