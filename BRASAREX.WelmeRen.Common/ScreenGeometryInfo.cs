/*
 * Collects the points and segments that visible scene objects describe, keeping them in two lists
 * that callers read through ScenePoints and Segments. UpdateGeometryInfo empties both lists and
 * rebuilds them. It searches either the whole scene content area or a window centered in
 * CurrentViewPort whose sides are capped at VisualDescriptionSearchAreaMaxSize. AddScenePoint and
 * AddSceneSegment add single items only when they are not already present, and the next rebuild
 * discards anything added this way.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public class ScreenGeometryInfo
    {
        private readonly List<ScenePoint> _points = new List<ScenePoint>();
        public IList<ScenePoint> ScenePoints => _points;
        private readonly List<SceneSegment> _segments = new List<SceneSegment>();
        public IList<SceneSegment> Segments => _segments;

        public Point? LastClickPoint { get; set; }
        
        public Rect CurrentViewPort { get; set; }
        
        public bool SearchAllScene { get; set; }

        /// <summary>
        /// Takes the larger viewport side but never returns less than 1, so an empty viewport gives
        /// 1 rather than 0.
        /// </summary>
        public double ScreenMaxSize() => Math.Max(Math.Max(CurrentViewPort.Width, CurrentViewPort.Height), 1);

        public const double VisualDescriptionSearchAreaMaxSize = 1000d;

        /// <summary>
        /// Отдает область поиска vis desc в центре текущего окна просмотра, каждая сторона которой ограничена максимальным размером.
        /// </summary>
        internal Rect VisualDescriptionSearchArea()
        {
            Rect searchArea = new Rect();
            var currentViewPort = CurrentViewPort;
            // A side longer than the cap is trimmed equally at both ends so the area stays
            // centered: X=100 and Width=1600 give X=100+(1600-1000)/2=400 and Width=1000. A
            // shorter side is used as it stands.
            if (currentViewPort.Width > VisualDescriptionSearchAreaMaxSize)
            {
                searchArea.Width = VisualDescriptionSearchAreaMaxSize;
                searchArea.X = currentViewPort.X + (currentViewPort.Width - VisualDescriptionSearchAreaMaxSize) / 2d;
            }
            else
            {
                searchArea.Width = currentViewPort.Width;
                searchArea.X = currentViewPort.X;
            }
            // Height follows the same rule as width, independently, so a wide but short viewport
            // is trimmed only horizontally.
            if (currentViewPort.Height > VisualDescriptionSearchAreaMaxSize)
            {
                searchArea.Height = VisualDescriptionSearchAreaMaxSize;
                searchArea.Y = currentViewPort.Y + (currentViewPort.Height - VisualDescriptionSearchAreaMaxSize) / 2d;
            }
            else
            {
                searchArea.Height = currentViewPort.Height;
                searchArea.Y = currentViewPort.Y;
            }
            return searchArea;
        }

        public void UpdateGeometryInfo()
        {
            // Both lists are emptied first so they describe only the current search area.
            _points.Clear();
            _segments.Clear();

            Rect searchArea = SearchAllScene ? IoC.Scene.ContentArea(false, false) : VisualDescriptionSearchArea();

            // IsInside receives only the rectangle, so the object's default for its second
            // parameter applies. ToList takes a snapshot before the visual descriptions are read.
            var visibleObjects = IoC.Scene.AllObjects().Where(o => o.IsInside(searchArea)).Where(o => o.IsVisible).ToList();
            for (int i = 0, c = visibleObjects.Count; i < c; i++)
            {
                var sceneVisualInfoCollection = visibleObjects[i].VisualDescription();
                for (int targetCount = sceneVisualInfoCollection.Length, j = 0; j < targetCount; j++)
                {
                    var sceneVisualInfo = sceneVisualInfoCollection[j];
                    // Items that are neither ScenePoint nor SceneSegment are ignored. Unlike
                    // AddScenePoint, this loop does not skip duplicates.
                    if (sceneVisualInfo is ScenePoint)
                        _points.Add(sceneVisualInfo as ScenePoint);
                    else if (sceneVisualInfo is SceneSegment)
                        _segments.Add(sceneVisualInfo as SceneSegment);
                }
            }
        }
        internal void AddScenePoint(ScenePoint point)
        {
            if (point == null)
                throw new ArgumentNullException("point");
            // Contains uses the element type's equality, so an equal point that is already in the
            // list is not added again.
            if (!_points.Contains(point))
                _points.Add(point);
        }
        internal void AddSceneSegment(SceneSegment segment)
        {
            if (segment == null)
                throw new ArgumentNullException("segment");
            if (!_segments.Contains(segment))
                _segments.Add(segment);
        }
    }
}
