/*
 * Defines the items a scene reports: an empty base type with two subtypes, a single point and a
 * segment between two points, whose values are set only in their constructors.
 */
namespace BRASAREX.WelmeRen.Common {
    using System.Windows;

    public class SceneVisualInfo { }

    public class ScenePoint : SceneVisualInfo {
        public Point Location {get;private set;}

        public ScenePoint (Point location) {
            this.Location = location;
        }

        public override string ToString()
        {
            return Location.ToString();
        }
    }

    public class SceneSegment : SceneVisualInfo {
        public Point FromPoint {get;private set;}
        public Point ToPoint {get;private set;}
        
        public SceneSegment (Point fromPoint, Point toPoint) {
            this.FromPoint = fromPoint;
            this.ToPoint = toPoint;
        }

        public override string ToString()
        {
            // Reads as the two points joined by a hyphen.
            return string.Format("{0} - {1}", FromPoint, ToPoint);
        }
    }
}
