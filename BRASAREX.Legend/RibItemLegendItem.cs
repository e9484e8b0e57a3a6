/*
 * Legend entry for a rib item template; its display name is the text, and its perimeter and scale
 * size the icon.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class RibItemLegendItem : LegendItem
    {
        public IRibItemTemplate RibItemTemplate { get; private set; }

        public RibItemLegendItem(IRibItemTemplate symbolTemplate, Legend parentLegend)
            : base(parentLegend)
        {
            if (symbolTemplate == null)
                throw new ArgumentNullException("symbolTemplate");

            RibItemTemplate = symbolTemplate;
        }

        public override string Text
        {
            get { return RibItemTemplate == null ? string.Empty : RibItemTemplate.DisplayName; }
        }

        protected override object Template
        {
            // Returning the template lets the base class read its Perimeter and Scale.
            get { return RibItemTemplate; }
        }

        protected override void RenderIcon(System.Windows.Media.DrawingContext ctx)
        {
            // Rib property checks are turned off only while the legend icon is drawn, then turned
            // back on.
            RibItemTemplate.CheckRibProperties = false;
            RibItemTemplate.OnRender(ctx);
            RibItemTemplate.CheckRibProperties = true;
        }
    }
}
