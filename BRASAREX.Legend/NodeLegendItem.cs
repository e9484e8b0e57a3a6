/*
 * Legend entry for one tile of a node template, where the tile index selects both the text and the
 * icon drawing.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class NodeLegendItem : LegendItem
    {
        public INodeTemplate NodeTemplate { get; private set; }
        public int LegendTileIndex { get; private set; }

        public NodeLegendItem(INodeTemplate nodeTemplate, int legendTileIndex, Legend parentLegend)
            : base(parentLegend)
        {
            if (nodeTemplate == null)
                throw new ArgumentNullException("nodeTemplate");

            NodeTemplate = nodeTemplate;
            LegendTileIndex = legendTileIndex;
        }

        public override string Text
        {
            get { return NodeTemplate.LegendTileText(LegendTileIndex); }
        }

        protected override object Template
        {
            // With no rib template, the icon box uses the default size unless Width is set, and
            // the icon scale is 1.
            get { return null; }
        }

        protected override void RenderIcon(System.Windows.Media.DrawingContext ctx)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }
            // Passes the tile index to the template; the context already holds the clip, centring
            // and scale.
            NodeTemplate.OnRenderLegendTile(ctx, LegendTileIndex);
        }
    }
}
