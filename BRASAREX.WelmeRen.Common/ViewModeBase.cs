using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base for cursor snapping modes. Each mode may correct the pointer location and keeps dashed
    /// guide lines on the scene, keyed by an integer line index.
    /// </summary>
    public abstract class ViewModeBase : IMouseLocationCorrector
    {
        /// <summary>
        /// Gets a value that indicates how order is determined.
        /// The different implementations compete at the order index in which they supply a result and the best result is applied.
        /// Smaller values are being considered earlier. Lower priority is less effective and might not be applied at all.
        /// Equal priority may be accepted as there are depending conditions on the respective implementations.
        /// </summary>
        [UsedImplicitly]
        public abstract double OrderIndex { get; }

        /// <summary>
        /// Gets a value whether this view mode makes use of the scene geometry analysis.
        /// </summary>
        [UsedImplicitly]
        public abstract bool UsesSceneGeometryInfo { get; }

        /// <summary>
        /// Gets a value whether this view mode is in general applicable.
        /// </summary>
        public abstract bool IsCurrentlyApplicable { get; }

        /// <summary>
        /// Returns a corrected version of the current mouse location.
        /// The mode may perform no correction or could also return null for the location to signal that the correction should not be applied.
        /// </summary>
        [UsedImplicitly]
        public abstract Point? MouseLocation(Point mouseLocation, [NotNull] ScreenGeometryInfo screenGeometry);

        /// <summary>
        /// Gets the lines that were added by the view mode to help the user visualize the applied behavior.
        /// </summary>
        [UsedImplicitly]
        public IEnumerable<ArrowLine> AddedInfoLines { get { return _infoLines.Values; } }

        /// <summary>
        /// Returns the cached line for the index, creating it on first use. A new line is not put
        /// on the scene here; the public overload does that.
        /// </summary>
        [NotNull]
        private ArrowLine EnsureInfoLine(int lineIndex = 0)
        {
            if (_infoLines.ContainsKey(lineIndex))
                return _infoLines[lineIndex];

            var infoLine = new ArrowLine {ArrowEnds = ArrowEnds.None};
            // Without a render cache the line keeps its default pen, so creation never depends on
            // the cache being available.
            if (IoC.RenderCache != null)
                infoLine.StrokePen = IoC.RenderCache.Pen(IoC.RenderCache.SolidColorBrush(StandardColors.DesignerGray), dashStyle: DashStyles.Dash);

            _infoLines.Add(lineIndex, infoLine);
            return infoLine;
        }

        private Dictionary<int, ArrowLine> _infoLines = new Dictionary<int, ArrowLine>();

        private Dictionary<int, bool> _infoLineWasAdded = new Dictionary<int, bool>();
        /// <summary>
        /// Reports whether the line for this index is currently on the scene. An unknown index is
        /// recorded as not added, so later calls find an entry.
        /// </summary>
        private bool InfoLineWasAdded(int lineIndex = 0)
        {
            if (_infoLineWasAdded.ContainsKey(lineIndex))
                return _infoLineWasAdded[lineIndex];

            _infoLineWasAdded.Add(lineIndex, false);
            return false;
        }

        /// <summary>
        /// Checks _infoLines rather than _infoLineWasAdded. If a line exists but has no flag yet,
        /// the indexer inserts one, so the path either way leaves exactly one entry.
        /// </summary>
        private void SetInfoLineWasAdded(bool wasAdded, int lineIndex = 0)
        {
            if (_infoLines.ContainsKey(lineIndex))
                _infoLineWasAdded[lineIndex] = wasAdded;
            else
                _infoLineWasAdded.Add(lineIndex, wasAdded);
        }

        /// <summary>
        /// Ensures that an info line exists between the specified points on the scene.
        /// </summary>
        protected void EnsureInfoLine(Point fromPoint, Point toPoint, int lineIndex = 0)
        {
            ArrowLine infoLine = this.EnsureInfoLine(lineIndex);
            if (infoLine == null)
                return;

            // The line is added to the scene only once per index. Later calls just move its end
            // points and re-render it.
            if (!this.InfoLineWasAdded(lineIndex))
            {
                if (IoC.Scene != null)
                    IoC.Scene.AddVisualObject(infoLine);
                
                this.SetInfoLineWasAdded(true, lineIndex);
            }

            infoLine.From = fromPoint;
            infoLine.To = toPoint;
            infoLine.Render(false);
        }

        /// <summary>
        /// Removes all previously added info lines from the scene.
        /// </summary>
        protected void RemoveAllInfoLines()
        {
            // Iteration stops at the first line that is not on the scene. Lines after it in
            // enumeration order are not removed, but the dictionary is still cleared below.
            foreach (var pair in _infoLines)
            {
                if (!this.InfoLineWasAdded(pair.Key))
                    return;

                if (IoC.Scene != null)
                    IoC.Scene.RemoveVisualObject(pair.Value);
                
                this.SetInfoLineWasAdded(false, pair.Key);
            }

            // Clearing drops the cached lines, so the next EnsureInfoLine builds fresh ArrowLine
            // objects. The added flags stay in _infoLineWasAdded.
            _infoLines.Clear();
        }

        /// <summary>
        /// Finish and perform cleanup if needed.
        /// </summary>
        [UsedImplicitly]
        public void Finish()
        {
            this.RemoveAllInfoLines();
        }

        /// <summary>
        /// Tolerance, in screen units, shared by every mode for "close enough" tests. Example: a
        /// point with |dy| = 1.5 counts as on the same horizontal.
        /// </summary>
        public const double ProximityDistance = 2;
    }
}
