/*
 * Merges schema nodes with nearby ribs and splits ribs where they cross, after a dialog picks
 * which of the two passes to run. Execute shows the dialog first. It then runs the node pass, the
 * crossing pass, or both. Each sub-command is executed as soon as it is built and also added to
 * one ContainerCommand. That container is registered, and a notification sent, only when at least
 * one sub-command was produced. Each pass loops: it re-reads the scene, applies one change, and
 * returns true so the caller starts a fresh scan. The scan is fresh because every split or combine
 * changes the node and segment sets the next iteration walks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    public sealed class IntegrateNodeOnRibsShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Fixed identifier that the Id property returns for this command.
        /// </summary>
        public static readonly Guid IdValue = new Guid("51CA4BEC-A1EF-4717-9192-F0A2B8A8D663");

        /// <summary>
        /// Multiplier applied to an end node's Radius to get the snap distance used when looking
        /// for nearby segments and nodes.
        /// </summary>
        private const double NodeRadiusCoefficient = 2;

        /// <summary>
        /// Scene captured in the constructor and used only for the final refresh; every other
        /// member reads IoC.Scene at the moment it runs.
        /// </summary>
        private readonly IScene _scene;

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Merge nodes over ribs and crossed ribs"
            : "Cоединение узлов над выработками и пересекающихся выработок";

        public override bool CanBeAutoRepeated => true;

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public IntegrateNodeOnRibsShellCommand()
        {
            _scene = IoC.Scene;
        }

        /// <summary>
        /// Collects node-over-node combines only. Passing null for the split list makes
        /// GetSchemeNodeAspects skip any node that is near a rib but not near that rib's end node.
        /// </summary>
        private RibEndNodeCombineCommand[] MergeSchemeNodeOverNode()
        {
            List<RibEndNodeCombineCommand> result = new List<RibEndNodeCombineCommand>();

            List<IRibEndNode> processedNodes = new List<IRibEndNode>();
            // Each call executes at most one combine and returns true, so the loop repeats with a
            // fresh end-node list until a whole pass finds nothing. processedNodes carries across
            // iterations so a node handled once is skipped afterwards.
            while (GetSchemeNodeAspects(GetAllEndNodes(), result, null, processedNodes)) { }
            return result.ToArray();
        }

        /// <summary>
        /// Counterpart of MergeSchemeNodeOverNode that collects only rib splits. Because the
        /// combine list is null, a node lying over another end node is passed over here rather than
        /// split onto the rib.
        /// </summary>
        private (RibSplitCommand, IRibEndNode)[] MergeSchemeNodeOverRib()
        {
            List<(RibSplitCommand, IRibEndNode)> result = new List<(RibSplitCommand, IRibEndNode)>();

            List<IRibEndNode> processedNodes = new List<IRibEndNode>();
            while (
                GetSchemeNodeAspects(GetAllEndNodes(),
                    null, result, processedNodes)) { }

            return result.ToArray();
        }

        /// <summary>
        /// Scans end nodes against every visible rib on a visible layer and performs the first
        /// applicable change. That change is either a combine with a nearby end node or a split of
        /// the nearby rib at the closest point, and it is recorded in whichever result list is
        /// non-null. It returns true right after that single change and false when nothing
        /// qualifies, which lets the caller's loop terminate.
        /// </summary>
        private bool GetSchemeNodeAspects(IEnumerable<IRibEndNode> ribEndNodes,
            ICollection<RibEndNodeCombineCommand> nodeOverNodeCommandList = null,
            ICollection<(RibSplitCommand, IRibEndNode)> nodeOverRibResultList = null,
            ICollection<IRibEndNode> processedNodes = null)
        {
            foreach (IRibEndNode ribEndNode in ribEndNodes)
            {
                // Each end node must have at least one combined segment, otherwise First throws.
                IRibSegment endNodeSegment = ribEndNode.CombinedSegments.First();
                IRibSegment endNodePreviousSegment = endNodeSegment.PreviousSegment();
                IRibSegment endNodeNextSegment = endNodeSegment.NextSegment();

                Point nodeLocation = ribEndNode.Location;
                IRib selfRib = endNodeSegment.Rib;
                // For example, a node with Radius 5 gets a required distance of 10.
                double requiredDistance = ribEndNode.Radius * NodeRadiusCoefficient;

                IRib[] ribs = IoC.Scene.VisibleRibs()
                    .Where(r => r.Layer.IsVisibleOnSchema)
                    .ToArray();

                foreach (IRib rib in ribs)
                {
                    // The node's own segment and its immediate neighbours are left out, so a node
                    // is never matched against the rib it terminates or the segments joined to it.
                    IRibSegment[] segments = rib.Segments
                        .Where(s => s != endNodeSegment && s != endNodePreviousSegment && s != endNodeNextSegment)
                        .ToArray();

                    if (!segments.Any())
                        continue;

                    IRibSegment closestSegment = ClosestSegment(nodeLocation, segments,
                        out Point closestPointOnSegment,
                        out double minDistance);

                    // A null segment or one farther than requiredDistance means this rib is not
                    // close enough to the node.
                    if (closestSegment == null || minDistance > requiredDistance)
                        continue;

                    // Nodes already changed in an earlier iteration are ignored, which is what
                    // lets the outer while loop end.
                    if (processedNodes.Contains(ribEndNode))
                        continue;

                    IRibNode fromNode = closestSegment.FromNode;
                    IRibNode toNode = closestSegment.ToNode;
                    Point closestFromLocation = fromNode.Location;
                    Point closestToLocation = toNode.Location;

                    double locX = nodeLocation.X;
                    double locY = nodeLocation.Y;

                    // This is an axis-aligned box test, not a circular one. With the node at (0,0)
                    // and a distance of 10, an end at (8,-9) passes, while (11,0) fails.
                    bool closestFromNodeOverNode = (Math.Abs(closestFromLocation.X - locX) <= requiredDistance &&
                                                    Math.Abs(closestFromLocation.Y - locY) <= requiredDistance);

                    bool closestToNodeOverNode = (Math.Abs(closestToLocation.X - locX) <= requiredDistance &&
                                                  Math.Abs(closestToLocation.Y - locY) <= requiredDistance);

                    // If either end of the closest segment is an end node inside the box, the two
                    // nodes are combined rather than the rib being split.
                    if (closestFromNodeOverNode && fromNode is IRibEndNode || closestToNodeOverNode && toNode is IRibEndNode)
                    {
                        // In split-only mode this skips the rib entirely, so the split branch
                        // below is not reached for it.
                        if (nodeOverNodeCommandList == null)
                            continue;

                        RibEndNodeCombineCommand nodeCombineCommand = new RibEndNodeCombineCommand(ribEndNode, true, true);
                        nodeCombineCommand.Execute();

                        nodeOverNodeCommandList.Add(nodeCombineCommand);
                        processedNodes.Add(ribEndNode);
                        return true;
                    }

                    // Only the rib being split is checked against the current layer and level
                    // here.
                    if (nodeOverRibResultList != null && RibCanBeSplit(rib))
                    {
                        // Splits the rib at the projected point found by ClosestSegment, so the
                        // new joint lies under the end node.
                        RibSplitCommand ribSplitCommand = new RibSplitCommand(rib, closestPointOnSegment);
                        ribSplitCommand.Execute();

                        nodeOverRibResultList.Add((ribSplitCommand, ribEndNode));
                        processedNodes.Add(ribEndNode);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Candidate end nodes for both node passes: visible, on a layer shown on the schema, and
        /// without atmosphere.
        /// </summary>
        private IRibEndNode[] GetAllEndNodes()
        {
            return IoC.Scene.VisibleRibEndNodes()
                .Where(node => !node.HasAtmosphere && node.Layer.IsVisibleOnSchema)
                .ToArray();
        }

        /// <summary>
        /// The dialog runs before the try block, so a cancel returns early and the no-option
        /// exception escapes directly. The container's undo entry groups everything produced by
        /// both passes.
        /// </summary>
        public override void Execute(object c)
        {
            IntegrateNodeOnRibsParamFormViewModel viewModel = new IntegrateNodeOnRibsParamFormViewModel();
            if (!ExecuteIsActive(viewModel))
                return;

            try
            {
                // Clearing the selection first means no selected objects remain while ribs are
                // split and nodes combined.
                IoC.Scene.ClearSelection();

                ContainerCommand containerCommand = new ContainerCommand(IoC.LanguageIsEnglish ? "Merging final nodes over ribs" : "Соединение конечных узлов над выработками");

                if (viewModel.IsIntegrateNodesOverRibsChecked)
                    IntegrateNodesOverRibs(containerCommand);

                if (viewModel.IsIntegrateRibsCrossRibsChecked)
                    IntegrateRibsCrossRibs(containerCommand);

                // A run that found nothing leaves no empty entry registered and sends no
                // notification.
                if (containerCommand.Commands.Any())
                {
                    containerCommand.Register();
                    SendNotification();
                }
            }
            catch (Exception e)
            {
                // The exception is rethrown with its original stack trace, so on failure the
                // refresh and base.Execute below are not reached.
                ExceptionDispatchInfo.Capture(e).Throw();
            }

            // Refresh happens whether or not any command was produced, as long as the scene allows
            // it.
            if (_scene.RefreshIsAllowed)
                _scene.Refresh();

            base.Execute(c);
        }

        private IRib[] GetAllRibs()
        {
            return IoC.Scene.VisibleRibs()
                .Where(r => r.Layer.IsVisibleOnSchema)
                .ToArray();
        }

        /// <summary>
        /// Repeats single-split passes until one finds no crossing. The rib list is re-read each
        /// time because a split replaces segments and adds ribs.
        /// </summary>
        private void IntegrateRibsCrossRibs(ContainerCommand containerCommand)
        {
            List<(IRibEndNode, IRib)> selfRibNodes = new List<(IRibEndNode, IRib)>();
            while (IntegrateRibsCrossRibs(GetAllRibs(),
                       containerCommand,
                       selfRibNodes))
            {
            }
        }

        /// <summary>
        /// Finds the first crossing between a segment and another segment on the same level of a
        /// splittable rib. It splits both ribs there, combines the new node, and returns true. It
        /// returns false when no crossing remains.
        /// </summary>
        private bool IntegrateRibsCrossRibs(IRib[] allRibs, ContainerCommand containerCommand,
            List<(IRibEndNode, IRib)> selfRibNodes)
        {
            // Segments of all ribs are flattened once per pass; the list is not refreshed inside
            // the pass, which is why the method returns right after the first split.
            IRibSegment[] allSegments = allRibs.SelectMany(r => r.Segments).ToArray();

            foreach (IRib selfRib in allRibs)
            {
                foreach (IRibSegment selfRibSegment in selfRib.Segments)
                {
                    IRib selfRibSegmentRib = selfRibSegment.Rib;
                    IRibSegment selfRibSegmentPrevious = selfRibSegment.PreviousSegment();
                    IRibSegment selfRibSegmentNext = selfRibSegment.NextSegment();

                    // Excluding the segment itself and its neighbours (when they exist) prevents a
                    // segment from "crossing" the segments it shares an end node with.
                    List<IRibSegment> ribSegmentsForExcluding = new List<IRibSegment>();
                    ribSegmentsForExcluding.Add(selfRibSegment);

                    if (selfRibSegmentPrevious != null)
                        ribSegmentsForExcluding.Add(selfRibSegmentPrevious);

                    if (selfRibSegmentNext != null)
                        ribSegmentsForExcluding.Add(selfRibSegmentNext);

                    IRibSegment[] targetRibSegments =
                        allSegments.Except(ribSegmentsForExcluding).ToArray();

                    IRibNode selfRibSegmentFromNode = selfRibSegment.FromNode;
                    IRibNode selfRibSegmentToNode = selfRibSegment.ToNode;

                    Point selfRibSegmentFromLocation = selfRibSegmentFromNode.Location;
                    Point selfRibSegmentToLocation = selfRibSegmentToNode.Location;

                    LineEquation selfRibSegmentLineEquation = new LineEquation(selfRibSegmentFromLocation,
                        selfRibSegmentToLocation);
                    foreach (IRibSegment targetRibSegment in targetRibSegments)
                    {
                        IRib targetRibSegmentRib = targetRibSegment.Rib;
                        // Target ribs must sit on the scene's current layer and level, and also
                        // share the self rib's LayerLevel.
                        if (!RibCanBeSplit(targetRibSegmentRib))
                            continue;

                        if (targetRibSegmentRib.LayerLevel != selfRibSegmentRib.LayerLevel)
                            continue;

                        IRibNode targetRibSegmentFromNode = targetRibSegment.FromNode;
                        IRibNode targetRibSegmentToNode = targetRibSegment.ToNode;

                        Point targetRibSegmentFromLocation = targetRibSegmentFromNode.Location;
                        Point targetRibSegmentToLocation = targetRibSegmentToNode.Location;

                        LineEquation targetRibSegmentLineEquation = new LineEquation(targetRibSegmentFromLocation,
                            targetRibSegmentToLocation);

                        // The self segment is treated as an infinite line here, and only the
                        // target is bounded by its end points.
                        if (!selfRibSegmentLineEquation.IntersectWithSegmentOfLine(targetRibSegmentLineEquation,
                                out Point intersectionPoint))
                            continue;

                        // Projecting the hit back onto the self segment confirms it lies within
                        // that segment too. A gap over 0.001 on either axis means the lines meet
                        // outside it.
                        Point closestPointToIntersection = selfRibSegment.ClosestPoint(intersectionPoint);

                        if (Math.Abs(closestPointToIntersection.X - intersectionPoint.X) > 0.001)
                            continue;

                        if (Math.Abs(closestPointToIntersection.Y - intersectionPoint.Y) > 0.001)
                            continue;

                        // Each flag is true when the intersection lies at least Radius + 1 away
                        // from the end point on X or on Y. For example, with a from node at (0,0)
                        // and Radius 3, a hit at (2,3.5) gives 2 and 3.5, both under 4, so the
                        // flag is false and the crossing is skipped.
                        bool fromSelfSegmentIsVeryClose =
                            Math.Abs(
                                selfRibSegmentFromLocation.X -
                                intersectionPoint.X) >= selfRibSegmentFromNode.Radius + 1 ||
                            Math.Abs(
                                selfRibSegmentFromLocation.Y -
                                intersectionPoint.Y) >= selfRibSegmentFromNode.Radius + 1;

                        bool toSelfSegmentIsVeryClose =
                            Math.Abs(
                                selfRibSegmentToLocation.X -
                                intersectionPoint.X) >= selfRibSegmentToNode.Radius + 1 ||
                            Math.Abs(
                                selfRibSegmentToLocation.Y -
                                intersectionPoint.Y) >= selfRibSegmentToNode.Radius + 1;
                        // The target end points are measured against the self segment's from- and
                        // to-node radii, not their own.
                        bool fromTargetSegmentIsVeryClose =
                            Math.Abs(
                                targetRibSegmentFromLocation.X - intersectionPoint.X) >=
                            selfRibSegmentFromNode.Radius + 1 ||
                            Math.Abs(targetRibSegmentFromLocation.Y -
                                     intersectionPoint.Y) >=
                            selfRibSegmentFromNode.Radius + 1;

                        bool toTargetSegmentIsVeryClose =
                            Math.Abs(
                                targetRibSegmentToLocation.X - intersectionPoint.X) >=
                            selfRibSegmentToNode.Radius + 1 ||
                            Math.Abs(
                                targetRibSegmentToLocation.Y -
                                intersectionPoint.Y) >= selfRibSegmentToNode.Radius + 1;

                        // A split goes ahead only when the crossing is clear of all four end
                        // points.
                        if (!fromSelfSegmentIsVeryClose)
                            continue;

                        if (!toSelfSegmentIsVeryClose)
                            continue;

                        if (!fromTargetSegmentIsVeryClose)
                            continue;

                        if (!toTargetSegmentIsVeryClose)
                            continue;

                        // Commands are executed immediately and then added, so the container only
                        // collects work that has already been applied.
                        RibSplitCommand selfRibSplitCommand = new RibSplitCommand(selfRib, intersectionPoint);
                        selfRibSplitCommand.Execute();
                        containerCommand.Add(selfRibSplitCommand);

                        // When a rib crosses itself the single split above already covers both
                        // segments, so only a different target rib gets its own split.
                        if (selfRib != targetRibSegmentRib)
                        {
                            RibSplitCommand targetRibSplitCommand =
                                new RibSplitCommand(targetRibSegmentRib, intersectionPoint);
                            targetRibSplitCommand.Execute();
                            containerCommand.Add(targetRibSplitCommand);
                        }

                        // The FromNode of the rib created by the self split is the new end node at
                        // the crossing; combining it joins the split pieces there.
                        IRibEndNode ribEndNode = selfRibSplitCommand.CreatedRib.FromNode;
                        RibEndNodeCombineCommand ribEndNodeCombineCommand =
                            new RibEndNodeCombineCommand(ribEndNode, true, false);
                        ribEndNodeCombineCommand.Execute();
                        containerCommand.Add(ribEndNodeCombineCommand);

                        if (selfRib == targetRibSegmentRib)
                            selfRibNodes.Add((ribEndNode, selfRib));

                        // Returning after one change forces the caller to rebuild segments from
                        // the modified scene before looking again.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the node-over-node merges to completion first, then the node-over-rib splits. Both
        /// were already executed inside the merge loops, so this method mostly gathers them into
        /// the container.
        /// </summary>
        private void IntegrateNodesOverRibs(ContainerCommand containerCommand)
        {
            RibEndNodeCombineCommand[] endNodeCombineCommandArray = this.MergeSchemeNodeOverNode();

            if (endNodeCombineCommandArray.Any())
            {
                foreach (RibEndNodeCombineCommand ribEndNodeCombineCommand in endNodeCombineCommandArray)
                    containerCommand.Add(ribEndNodeCombineCommand);
            }

            (RibSplitCommand, IRibEndNode)[] splitResults = this.MergeSchemeNodeOverRib();

            // Splits go into the container before the combines that follow, matching the order in
            // which they were executed.
            if (splitResults.Any())
            {
                foreach ((RibSplitCommand ribSplitCommand, IRibEndNode _) in splitResults)
                    containerCommand.Add(ribSplitCommand);

                // Distinct yields one combine per end node, even if the node appears in more than
                // one split result.
                IRibEndNode[] endNodeResults = splitResults.Select(i => i.Item2).Distinct().ToArray();

                foreach (IRibEndNode endNode in endNodeResults)
                {
                    RibEndNodeCombineCommand combineCommand = new RibEndNodeCombineCommand(endNode, true, true);
                    combineCommand.Execute();
                    containerCommand.Add(combineCommand);
                }
            }
        }

        /// <summary>
        /// Shows the options form modally and reports whether the command should proceed.
        /// </summary>
        private static bool ExecuteIsActive(IntegrateNodeOnRibsParamFormViewModel viewModel)
        {
            IntegrateNodeOnRibsParamForm form = new IntegrateNodeOnRibsParamForm
            {
                DataContext = viewModel
            };
            form.ShowDialog();
            if (viewModel.IsCanceled)
                return false;
            // Choosing neither pass throws instead of returning false.
            if (!viewModel.IsIntegrateNodesOverRibsChecked && !viewModel.IsIntegrateRibsCrossRibsChecked)
                throw new Exception();
            return true;
        }

        private static void SendNotification()
        {
            IoC.Default.Get<INotificationService>().Notify(
                IoC.LanguageIsEnglish ? "Schema optimization" : "Оптимизация сети",
                IoC.LanguageIsEnglish
                    ? "End nodes lying on ribs successfully combined."
                    : "Конечные узлы, лежашие на выработках, успешно объединены.");
        }

        /// <summary>
        /// A rib is splittable only when the scene has a current layer and level, the rib's level
        /// OrderIndex matches the current level's, and its layer Id matches the current layer's. A
        /// null rib throws.
        /// </summary>
        private bool RibCanBeSplit(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            return IoC.Scene.CurrentLayer != null && IoC.Scene.CurrentLayer.CurrentLevel != null &&
                   rib.LayerLevel.OrderIndex == IoC.Scene.CurrentLayer.CurrentLevel.OrderIndex &&
                   rib.Layer.Id == IoC.Scene.CurrentLayer.Id;
        }

        /// <summary>
        /// Projects location onto each segment with clamping and returns the segment with the
        /// smallest distance, plus that projected point. An empty array returns null with distance
        /// double.MaxValue.
        /// </summary>
        private IRibSegment ClosestSegment(Point location, [NotNull] IRibSegment[] segments,
            out Point closestPointOnSegment, out double distance)
        {
            if (segments == null)
                throw new ArgumentNullException(nameof(segments));
            double minDistance = double.MaxValue;
            IRibSegment closestSegment = null;
            closestPointOnSegment = new Point(0.0, 0.0);
            foreach (IRibSegment segment in segments)
            {
                Point fromLocation = segment.FromNode.Location;
                Point toLocation = segment.ToNode.Location;
                Point projection;
                // A zero-length segment would divide by zero below, so its start point stands in
                // as the projection.
                if (fromLocation.DistanceTo(toLocation).EpsilonEqualsToZero())
                {
                    projection = fromLocation;
                }
                else
                {
                    double offsetX = location.X - fromLocation.X;
                    double offsetY = location.Y - fromLocation.Y;
                    double segmentX = toLocation.X - fromLocation.X;
                    double segmentY = toLocation.Y - fromLocation.Y;
                    double dotProduct = offsetX * segmentX + offsetY * segmentY;
                    double squaredLength = segmentX * segmentX + segmentY * segmentY;
                    // ratio is the position along the segment. For location (5,5) on segment
                    // (0,0)-(10,0), dot is 50 and the squared length is 100, so ratio is 0.5 and
                    // the projection is (5,0), at distance 5. Values below 0 or above 1 clamp to
                    // the nearer end.
                    double ratio = dotProduct / squaredLength;
                    if (ratio < 0.0)
                        projection = fromLocation;
                    else if (ratio > 1.0)
                        projection = toLocation;
                    else
                        projection = new Point(fromLocation.X + ratio * segmentX, fromLocation.Y + ratio * segmentY);
                }
                double projectionDistance = projection.DistanceTo(location);
                // Strict less-than keeps the earliest segment when two are equally close.
                if (projectionDistance < minDistance)
                {
                    minDistance = projectionDistance;
                    closestSegment = segment;
                    closestPointOnSegment = projection;
                }
            }
            distance = minDistance;
            return closestSegment;
        }

        /// <summary>
        /// Line through two points in the form A·x + B·y = C with B = 1, meaning y = M·x + C.
        /// Vertical lines are flagged separately because their slope is not finite.
        /// </summary>
        private sealed class LineEquation
        {
            private bool IsVertical { get; }

            private double M { get; }


            private double A { get; }
            private double B { get; }
            private double C { get; }

            private Point Start { get; }
            private Point End { get; }

            public LineEquation(Point start, Point end)
            {
                Start = start;
                End = end;

                // Lines whose X span is below 1e-5 count as vertical; for these M is not usable,
                // and the intersection code takes a separate path.
                IsVertical = Math.Abs(End.X - start.X) <
                             1e-5f;

                M = (End.Y - Start.Y) / (End.X - Start.X);
                A = -M;
                B = 1;

                C = Start.Y - M * Start.X;
            }

            /// <summary>
            /// Intersects this infinite line with otherLine, then accepts the point only if it lies
            /// between otherLine's end points. This line itself is not bounded.
            /// </summary>
            public bool IntersectWithSegmentOfLine(LineEquation otherLine,
                out Point intersectionPoint)
            {
                return this.IntersectsWithLine(otherLine, out intersectionPoint) &&
                       intersectionPoint.IsBetweenTwoPoints(otherLine.Start, otherLine.End);
            }

            /// <summary>
            /// Two vertical lines never report an intersection, and nearly parallel non-vertical
            /// lines are rejected by the determinant threshold. When exactly one line is vertical,
            /// an intersection is always reported.
            /// </summary>
            private bool IntersectsWithLine(LineEquation otherLine,
                out Point intersectionPoint)
            {
                intersectionPoint = new Point(0, 0);

                if (IsVertical && otherLine.IsVertical)
                {
                    return false;
                }

                if (!IsVertical && !otherLine.IsVertical)
                {
                    // Cramer's rule. For y = x (A=-1, C=0) and y = -x + 2 (A=1, C=2), zn is -2,
                    // giving x = (0 - 2)/-2 = 1 and y = (-2 - 0)/-2 = 1, i.e. (1,1).
                    double zn = (A * otherLine.B - otherLine.A * B);

                    bool isCrossed = Math.Abs(zn - 0) > 1e-4f;

                    if (isCrossed)
                    {
                        double newX = (otherLine.B * C - B * otherLine.C) / zn;

                        double newY = (A * otherLine.C - otherLine.A * C) / zn;

                        intersectionPoint = new Point(newX, newY);
                    }

                    return isCrossed;
                }

                intersectionPoint = GetIntersectionPointIfOneIsVertical(otherLine, this);

                return true;
            }

            /// <summary>
            /// Takes the vertical line's X and evaluates the other line there. For x = 3 against
            /// (0,0)-(6,6), y = 3·6/6 + 0 = 3, giving (3,3).
            /// </summary>
            private static Point GetIntersectionPointIfOneIsVertical(LineEquation line1, LineEquation line2)
            {
                LineEquation vertical = line2.IsVertical ? line2 : line1;
                LineEquation notVertical = line2.IsVertical ? line1 : line2;

                double newY = (vertical.Start.X - notVertical.Start.X) *
                              (notVertical.End.Y - notVertical.Start.Y) / (notVertical.End.X - notVertical.Start.X) +
                              notVertical.Start.Y;

                double newX = line1.IsVertical ? line1.Start.X : line2.Start.X;

                return new Point(newX, newY);
            }

            public override string ToString()
            {
                return $"[{Start}], [{End}]";
            }
        }
    }
}
