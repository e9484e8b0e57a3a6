/*
 * Draws an emergency-plan hazard as one or two concentric rings with its name centred inside, and
 * provides a delete handler that detaches a hazard so the deletion can be undone. Position reads
 * radius, colours, name and vent type through PositionProperties on ParentNode. OnRender draws a
 * selection halo under the figure when the node is selected, then the rings and the label. While
 * the node is selected and visible, one exit-time TextLabel is added to the scene, and it is
 * removed when the node is deselected or hidden. PositionDeleteHandler.Delete records the copies,
 * ref-mark delete commands and removed rib links, and Restore rebuilds from those records, so
 * Restore only has effect after Delete on the same instance.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    public sealed class Position : NodeTemplateBase
    {
        public Position()
        {
            var unused = IoC.RenderCache;
        }

        public const int CodeValue = 1001;

        /// <summary>
        /// With no node attached, the default from PositionOptions is used, so layout members still
        /// get a size.
        /// </summary>
        public double Radius => ParentNode != null ? PositionProperties.Radius(ParentNode) : PositionOptions.Default.DefaultRadius;

        public string FullName
        {
            get
            {
                var str = IoC.LanguageIsEnglish ? "Hazard No. " : "Позиция №";
                // Without a node this is empty rather than just the language prefix.
                return ParentNode != null ? str + PositionProperties.Name(ParentNode) : string.Empty;
            }

        }

        public override int Code => CodeValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Hazard" : "Позиция";

        public override string Description => IoC.LanguageIsEnglish ?
            "A hazard is a symbol that denotes a set of actions that should be taken according to the emergency response plan when a certain emergency happens in a certain location. Click on the schema to add a new hazard." :
            "Позиция плана ликвидации аварий является графическим обозначением действий в случае аварии в определенном месте в шахте. Для добавления позиции щелкните в том месте, где она будет находиться.";

        public override Guid? DisplayModeId => DisplayPositionMode.ModeId;

        private DrawingImage _icon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/position_32.xaml");
        public override ImageSource Icon => _icon;

        /// <summary>
        /// The square is centred on the origin and covers the outermost ring plus its border. For a
        /// plain hazard of radius 10 it is Rect(-12, -12, 24, 24); for a reversed one the actual
        /// radius is 14, giving Rect(-16, -16, 32, 32).
        /// </summary>
        public override Rect Perimeter()
        {
            double radius = ActualPositionRadius();
            double borderThickness = OuterBorderThickness;
            return new Rect(-radius - borderThickness, -radius - borderThickness, 2 * (radius + borderThickness), 2 * (radius + borderThickness));
        }

        public override DashStyle RefLinesDashStyle => DashStyles.Dash;

        public override Color RefLinesColor => ParentNode != null ? PositionProperties.BorderColor(ParentNode) : Colors.Black;

        /// <summary>
        /// Visibility is scene-wide: it depends on the display mode being enabled, not on this
        /// node.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayPositionMode.ModeId);

        public void RenderPosition(DrawingContext drawingContext)
        {
            if (drawingContext == null)
                throw new ArgumentNullException(nameof(drawingContext));

            // Without a node or render cache nothing is drawn and no exception is thrown, unlike a
            // null context.
            if (ParentNode == null || RenderCache == null)
                return;

            // The figure is drawn before the name so the text sits on top of the filled
            // background.
            this.RenderPositionFigure(drawingContext);
            this.RenderPositionName(drawingContext);
        }

        private double ActualPositionRadius()
        {
            // Reversed airflow adds a second ring, and the outer ring moves 4 pixels out while
            // Radius stays the inner size; for example, radius 10 gives 14.
            int count = PositionProperties.VentType(ParentNode) == VentTypes.Reversed ? 2 : 1;  // Add 2 circles to hazards for reverse airflow
            return Radius + (count - 1) * 4;
        }

        /// <summary>
        /// Enlarge and Reduce use these as limits, and refuse a step that would cross them.
        /// </summary>
        public static readonly double MinRadiusInPixels = Conversions.FromMmToPixel(1.5);
        public static readonly double MaxRadiusInPixels = Conversions.FromMmToPixel(50.0);
        /// <summary>
        /// This is both the ring pen width and the margin Perimeter adds around the actual radius.
        /// </summary>
        public const double OuterBorderThickness = 2.0;

        private void RenderPositionFigure(DrawingContext ctx)
        {
            //Draw background
            int circleCount = PositionProperties.VentType(ParentNode) == VentTypes.Reversed ? 2 : 1;  // Add 2 circles to hazards for reverse airflow

            double actualPositionRadius = ActualPositionRadius();

            // The white disc fills the full actual radius, so nothing underneath shows through the
            // gap between rings.
            ctx.DrawEllipse(Brushes.White, null, new Point(0, 0),
                actualPositionRadius, actualPositionRadius);

            double delta = actualPositionRadius;
            SolidColorBrush borderBrush = RenderCache.SolidColorBrush(PositionProperties.BorderColor(ParentNode), ParentNode.VisualOpacity);
            Pen borderPen = RenderCache.Pen(borderBrush, OuterBorderThickness);
            // Each ring is drawn 4 pixels inside the previous one. For a reversed hazard of actual
            // radius 14, the rings are at 14 and 10 and delta ends at 6; for a plain hazard of
            // radius 10, delta ends at 6 after a single ring.
            for (int i = 0; i < circleCount; ++i)
            {
                ctx.DrawEllipse(null, borderPen, new Point(0, 0), delta, delta);
                delta -= 4;
            }
            // delta + 4 - 1 is 1 pixel inside the innermost ring. With a 2-pixel pen centred on
            // that ring, the coloured fill stops at the pen's inner edge; in both examples above
            // it is 9.
            ctx.DrawEllipse(RenderCache.SolidColorBrush(PositionProperties.Background(ParentNode), ParentNode.VisualOpacity), null,
                new Point(0, 0), delta + 4 - 1, delta + 4 - 1);
            // Emergency-path labels are synchronised on every figure draw, so they follow render
            // passes rather than selection events.
            CheckAndShowEmergencyPaths();
        }

        /// <summary>
        /// DefaultColor cycles through this palette of 14 entries.
        /// </summary>
        private static readonly Color[] _defaultColors =
        {
            System.Windows.Media.Color.FromRgb(0xff, 0xf2, 0xcc),
            System.Windows.Media.Color.FromRgb(0xff, 0xcc, 0xcc),
            System.Windows.Media.Color.FromRgb(0xbd, 0xe2, 0x95),
            System.Windows.Media.Color.FromRgb(0xc9, 0xf0, 0xff),
            System.Windows.Media.Color.FromRgb(0x00, 0xb0, 0x50),
            System.Windows.Media.Color.FromRgb(0x00, 0xb0, 0xf0),
            System.Windows.Media.Color.FromRgb(0xff, 0xc0, 0x00),
            System.Windows.Media.Color.FromRgb(0xbf, 0x90, 0x00),
            System.Windows.Media.Color.FromRgb(0xd2, 0xe7, 0x00),
            System.Windows.Media.Color.FromRgb(0xff, 0x83, 0xfe),
            System.Windows.Media.Color.FromRgb(0xc6, 0xbf, 0xfa),
            System.Windows.Media.Color.FromRgb(0xfb, 0x89, 0xa5),
            System.Windows.Media.Color.FromRgb(0xa0, 0x01, 0xba),
            System.Windows.Media.Color.FromRgb(0x03, 0xc3, 0xb8),
        };

        /// <summary>
        /// This is static, so every Position shares one cycle, advancing once per DefaultColor
        /// call.
        /// </summary>
        private static int _currentColorIndex = 0;

        public static Color DefaultColor()
        {
            // The modulo wraps the index, so the 15th call returns the first entry again.
            var color = _defaultColors[_currentColorIndex % _defaultColors.Length];
            ++_currentColorIndex;
            return color;
        }

        private void RenderPositionName(DrawingContext drawingContext)
        {
            var positionName = PositionProperties.Name(ParentNode);
            if (string.IsNullOrEmpty(positionName))
                return;
            // The font size is 80% of the diameter, divided by 0.6 times the name length for names
            // longer than one character. With Radius 10 and "12", 16 / 1.2 gives about 13.3; a
            // single character gets 16. Radius is used, not the actual radius, so the extra
            // reversed ring does not enlarge the text.
            double maxHeight = Radius * 2 * 0.8;
            double maxLen = positionName.Length > 1 ? positionName.Length * 0.6 : 1;
            double height = maxHeight / maxLen;
            SolidColorBrush foregroundBrush = RenderCache.SolidColorBrush(Colors.Black, ParentNode.VisualOpacity);
            FormattedText text = RenderCache.FormattedText(
                PositionProperties.Name(ParentNode),
                RenderCache.Typeface(PositionProperties.FontFamily(ParentNode)), height,
                foregroundBrush);
            // Offsetting by half the measured size centres the text on the node origin.
            Point labelStart = new Point(-text.Width / 2, -text.Height / 2);
            Geometry textGeometry = RenderCache.FormattedTextGeometry(text, labelStart);
            drawingContext.DrawGeometry(foregroundBrush, null, textGeometry);
        }

        public void RenderSelection(DrawingContext drawingContext)
        {
            if (drawingContext == null)
                throw new ArgumentNullException(nameof(drawingContext));

            if (RenderCache == null)
                return;

            // The halo extends 10 pixels beyond the perimeter, which is the actual radius plus 12,
            // and is semi-transparent.
            var perimeterRect = Perimeter();
            drawingContext.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6),
                null, new Point(), perimeterRect.Width / 2 + 10, perimeterRect.Height / 2 + 10);
        }

        private void CheckAndShowEmergencyPaths()
        {
            // Missing node, hidden display mode or lost selection all clear any shown labels.
            if (ParentNode == null || !IsVisible || !ParentNode.IsSelected)
            {
                DeselectedEmergencyPaths();
                return;
            }

            // When this flag is off, nothing new is shown, and labels already present are left in
            // place.
            if (RibbonBrasarexTabVM.Default.BrasarexIsOn)
                ShowEmergencyPaths();
        }

        private void DeselectedEmergencyPaths()
        {
            foreach (TextLabel textLabel in _textLabels)
            {
                IoC.Scene.RemoveVisualObject(textLabel);
            }
            // Emptying the list lets ShowEmergencyPaths compute a fresh label on the next
            // selection.
            _textLabels.Clear();
        }

        private void ShowEmergencyPaths()
        {
            // This guard limits each selection to one computed label, so repeated renders do not
            // recompute it.
            if (_textLabels.Count > 0)
                return;

            TextLabel textLabel = Services.PositionRelationsService.CalcExitTimeForPathsInPosition(ParentNode);
            // A null result adds nothing, so the calculation is tried again on the next render.
            if (textLabel == null)
                return;
            _textLabels.Add(textLabel);
            IoC.Scene.AddVisualObject(textLabel);
            textLabel.Render(false);
        }

        public override void OnRender(DrawingContext drawingContext)
        {
            // The early exits also clear labels, so a label cannot outlive the node's visibility.
            if (ParentNode == null || RenderCache == null)
            {
                DeselectedEmergencyPaths();
                return;
            }
            if (!IsVisible)
            {
                DeselectedEmergencyPaths();
                return;
            }
            // The halo is drawn first so the hazard figure paints over it.
            if (ParentNode.IsSelected)
                this.RenderSelection(drawingContext);
            this.RenderPosition(drawingContext);
        }

        public override int LegendTileCount => 2;

        /// <summary>
        /// Indices 0 and 1 match the two tiles in LegendTileCount; any other index yields empty
        /// text.
        /// </summary>
        public override string LegendTileText(int legendTileIndex)
        {
            if (legendTileIndex == 0)
                return IoC.LanguageIsEnglish ? "Hazard" : "Позиция";
            if (legendTileIndex == 1)
                return IoC.LanguageIsEnglish ? "Hazard For Reverse Airflow" : "Реверсивная позиция";
            return string.Empty;
        }

        public override void OnRenderLegendTile(DrawingContext drawingContext, int legendTileIndex)
        {
            // Legend tiles use a fixed red pen rather than a node's border colour, because no node
            // is involved.
            var regularPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1), OuterBorderThickness);
            if (legendTileIndex == 0)
            {
                drawingContext.DrawEllipse(Brushes.White, regularPen, new Point(), 10, 10);
            }
            else if (legendTileIndex == 1)
            {
                drawingContext.DrawEllipse(Brushes.White, regularPen, new Point(), 10, 10);
                // The inner ring uses the same 4-pixel spacing as a reversed hazard in
                // RenderPositionFigure.
                drawingContext.DrawEllipse(null, regularPen, new Point(), 10 - 4, 10 - 4);
            }
        }

        public override INodeTemplate Copy()
        {
            // The copy is a fresh template; nothing node-specific is carried over.
            return new Position();
        }

        public override double OrderIndex => 1.0;

        public override string NodeInfo()
        {
            if (ParentNode == null)
                return string.Empty;

            // This reads PositionProperties.FullName, not the FullName property above.
            var str = PositionProperties.FullName(ParentNode);
            var description = PositionProperties.Description(ParentNode) ?? "";
            if (!string.IsNullOrEmpty(description))
                str += "\n" + description;
            return str;
        }

        public override string SearchableText()
        {
            if (ParentNode != null)
            {
                var str = PositionProperties.FullName(ParentNode) ?? "";
                var description = PositionProperties.Description(ParentNode) ?? "";
                // The newline is added only when both parts are non-empty, so a missing part
                // leaves no stray separator. Without a node the result is null, unlike NodeInfo's
                // empty string.
                if (!string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(description))
                    return str + "\n" + description;
                return str + description;
            }
            return null;
        }

        public override bool Enlarge()
        {
            if (ParentNode == null)
                return false;
            // The radius grows 5% and is then rounded through RoundPixelsToMms. If the result
            // exceeds the maximum, the stored radius is unchanged and false is returned.
            double radius = PositionProperties.Radius(ParentNode) * 1.05;
            radius = Conversions.RoundPixelsToMms(radius, 1);
            if (radius > MaxRadiusInPixels)
                return false;
            PositionProperties.SetRadius(ParentNode, radius);
            return true;

        }

        public override bool Reduce()
        {
            if (ParentNode == null)
                return false;
            // This mirrors Enlarge: shrink by 5%, round, and reject results below the minimum.
            double radius = PositionProperties.Radius(ParentNode) / 1.05;
            radius = Conversions.RoundPixelsToMms(radius, 1);
            if (radius < MinRadiusInPixels)
                return false;

            PositionProperties.SetRadius(ParentNode, radius);
            return true;
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Pressing P twice runs the add-node command for this template's Code.
            yield return new KeyboardShortcut
            {
                ShellCommandId = AddNodeShellCommand.CommandId(Code),
                FirstKey = System.Windows.Input.Key.P,
                SecondKey = System.Windows.Input.Key.P
            };
        }

        /// <summary>
        /// These are the labels this template currently has in the scene; they are cleared whenever
        /// the node is deselected or hidden.
        /// </summary>
        private readonly List<TextLabel> _textLabels = new List<TextLabel>();
    }

    /// <summary>
    /// The handler stores one deletion's undo data in its fields, which is why CreateNew gives each
    /// deletion its own instance.
    /// </summary>
    class PositionDeleteHandler : IVisualObjectDeleteHandler
    {
        private INode _position;

        public double Priority => 1.0;

        public bool IsForInnerSelection => false;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Only nodes carrying Position.CodeValue qualify; other visual objects are left to
            // other handlers.
            if (!(visualObject is INode position))
                return false;
            if (position.ItemCode != Position.CodeValue)
                return false;
            return true;
        }

        /// <summary>
        /// Each removed link is paired with its rib object, so Restore can re-add the link and
        /// redraw the rib.
        /// </summary>
        private readonly List<Tuple<PositionRib, IRib>> _positionRibs = new List<Tuple<PositionRib, IRib>>();
        private readonly List<Tuple<PositionEscapeWay, IRib>> _positionEscapeWays = new List<Tuple<PositionEscapeWay, IRib>>();
        private readonly List<Tuple<PositionRescueRoute, IRib>> _positionRescueRoutes = new List<Tuple<PositionRescueRoute, IRib>>();
        private readonly List<INode> _positionsCopies = new List<INode>();
        private readonly List<DeleteCommand> _nodeRefMarkDeleteCommands = new List<DeleteCommand>();

        public bool Delete(IVisualObject visualObject)
        {
            // A null or non-INode argument throws here instead of returning false.
            _position = visualObject as INode ?? throw new ArgumentNullException(nameof(visualObject));
            if (_position == null)
                return false;
            if (_position.ItemCode != Position.CodeValue)
                return false;

            // The lists are cleared so a reused instance cannot restore links from an earlier
            // deletion.
            _positionsCopies.Clear();
            _positionRibs.Clear();
            _positionEscapeWays.Clear();
            _positionRescueRoutes.Clear();
            _nodeRefMarkDeleteCommands.Clear();

            _positionsCopies.AddRange(PositionProperties.Copies(_position));
            foreach (var nodeCopiy in _positionsCopies)
            {
                // Delete all RefMark of copies
                foreach (var refMark in nodeCopiy.RefMarks.ToList())
                {
                    var deleteCommandRefMark = new DeleteCommand(refMark);
                    // Each executed command is kept so Restore can undo it.
                    _nodeRefMarkDeleteCommands.Add(deleteCommandRefMark);
                    deleteCommandRefMark.Execute();
                }
                // Delete Copy
                IoC.Scene.RemoveVisualObject(nodeCopiy);
            }

            foreach (var rib in PositionProperties.Ribs(_position))
            {
                // The link is removed from the position first, and the rib is then re-rendered
                // without it. If the rib is no longer in the scene, the link is still removed but
                // not recorded, so it is not restored.
                PositionProperties.RemoveRib(_position, rib.RibId);
                var brushRib = IoC.Scene.Rib(rib.RibId);
                if (brushRib != null)
                {
                    _positionRibs.Add(new Tuple<PositionRib, IRib>(rib, brushRib));
                    brushRib.Render(false);
                }
            }

            foreach (var es in PositionProperties.Escapeways(_position))
            {
                PositionProperties.RemoveEscapeway(_position, es.RibId);
                var eswRib = IoC.Scene.Rib(es.RibId);
                if (eswRib != null)
                {
                    _positionEscapeWays.Add(new Tuple<PositionEscapeWay, IRib>(es, eswRib));
                    eswRib.Render(false);
                }
            }

            foreach (var route in PositionProperties.RescueRoutes(_position))
            {
                // Rescue routes are keyed by both rib and rescue party, so one rib can carry
                // routes for several parties.
                PositionProperties.RemoveRescueRoute(_position, route.RibId, route.RescuePartyId);
                var routeRib = IoC.Scene.Rib(route.RibId);
                if (routeRib != null)
                {
                    _positionRescueRoutes.Add(new Tuple<PositionRescueRoute, IRib>(route, routeRib));
                    routeRib.Render(false);
                }
            }

            return true;
        }

        public void Restore()
        {
            // Calling this without a prior Delete does nothing.
            if (_position == null)
                return;

            // Copies are put back before their ref-mark deletions are undone, which reverses the
            // order used in Delete.
            foreach (var nodeCopy in _positionsCopies)
            {
                IoC.Scene.AddVisualObject(nodeCopy);
            }
            // Restore RefMarks of copies
            foreach (var cmd in _nodeRefMarkDeleteCommands)
            {
                cmd.Undo();
            }

            foreach (Tuple<PositionRib, IRib> rib in _positionRibs)
            {
                // The saved HasPositionColor flag restores the rib's original colouring mode.
                PositionProperties.AddRib(_position, rib.Item2, rib.Item1.HasPositionColor);
                rib.Item2.Render(false);
            }

            foreach (Tuple<PositionEscapeWay, IRib> es in _positionEscapeWays)
            {
                // The reserve flag recorded at deletion is passed back, so the escapeway keeps its
                // reserve status.
                PositionProperties.AddEscapeway(_position, es.Item2, es.Item1.IsReserve);
                es.Item2.Render(false);
            }

            foreach (Tuple<PositionRescueRoute, IRib> route in _positionRescueRoutes)
            {
                // The recorded rescue party ID rebuilds the same route key that Delete removed.
                PositionProperties.AddRescueRoute(_position, route.Item2, route.Item1.RescuePartyId);
                route.Item2.Render(false);
            }
        }

        public IVisualObjectDeleteHandler CreateNew()
        {
            // A fresh handler has empty lists, keeping this deletion's undo records separate from
            // any other.
            return new PositionDeleteHandler();
        }
    }
}
