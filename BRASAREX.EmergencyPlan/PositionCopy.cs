/*
 * Node template for a copy of a hazard position, shown under its own display mode and hidden from
 * UI lists. It owns a private Position template and forwards the icon, perimeter, reference-line
 * style, visibility and legend tiles to it, so a copy looks like a position. Setting ParentNode
 * also sets it on the inner template. Enlarge and Reduce act on the main position found from the
 * parent node, not on the copy.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    public class PositionCopy : NodeTemplateBase
    {
        /// <summary>
        /// Each PositionCopy holds its own inner template; Copy creates a new one that is not yet
        /// attached to any node.
        /// </summary>
        Position _positionTemplate = new Position();

        public const int CodeValue = 1006;

        public override INode ParentNode
        {
            get { return base.ParentNode; }
            // Both parents are set together so the inner template works on the same node as the
            // copy.
            set { base.ParentNode = value; _positionTemplate.ParentNode = value; }
        }
        public override int Code => CodeValue;

        public override string DisplayName => LanguageIsEnglish ? "Hazard's Copy" : "Позиция-дубль";

        public override string Description => "";

        public override System.Guid? DisplayModeId
        {
            get { return DisplayPositionCopyMode.ModeId; }
        }

        public override ImageSource Icon
        {
            get { return _positionTemplate.Icon; }
        }

        public override Rect Perimeter()
        {
            return _positionTemplate.Perimeter();
        }

        public override DashStyle RefLinesDashStyle
        {
            get { return _positionTemplate.RefLinesDashStyle; }
        }

        public override Color RefLinesColor
        {
            get { return _positionTemplate.RefLinesColor; }
        }

        public override bool IsVisible { get { return _positionTemplate.IsVisible; } }

        public override void OnRender(DrawingContext ctx)
        {
            // Nothing is drawn until a node is attached.
            if (ParentNode == null)
                return;

            // The selection is drawn first, so the position is painted over it.
            if (ParentNode.IsSelected)
                _positionTemplate.RenderSelection(ctx);
            _positionTemplate.RenderPosition(ctx);
        }

        public override INodeTemplate Copy()
        {
            return new PositionCopy();
        }

        public override bool IsUIVisible => false;
        public override double OrderIndex => 0.0;
        public override int LegendTileCount => _positionTemplate.LegendTileCount;
        public override string LegendTileText(int legendTileIndex)
        {
            return _positionTemplate.LegendTileText(legendTileIndex);
        }

        public override void OnRenderLegendTile(System.Windows.Media.DrawingContext drawingContext, int legendTileIndex)
        {
            _positionTemplate.OnRenderLegendTile(drawingContext, legendTileIndex);
        }

        public override bool Enlarge()
        {
            if (ParentNode == null) return false;
            // Resizing is passed to the main position, so a copy cannot be resized on its own;
            // without a parent this returns false.
            return PositionProperties.MainPosition(ParentNode).Enlarge();
        }

        public override bool Reduce()
        {
            if (ParentNode == null) return false;
            return PositionProperties.MainPosition(ParentNode).Reduce();
        }

    }
}
