/*
 * Identifies schema nodes by their template code and converts polygon vertices between
 * node-relative and absolute coordinates. GetPolygonPointsInAbsoluteCoordinates reads the point
 * list stored under "Polygon.Points" and shifts each point by the node's location.
 * SavePolygonPoints does the reverse with node.RelativeLocation. It stores the result both as text
 * in CustomFields and as a point list in the node indexer, then sends a
 * PolygonPointsChangedAction. Only SavePolygonPoints needs an instance, because it alone uses the
 * message mediator taken from IoC in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

namespace BRASAREX.SchemaEditor.Scene.Commands.Transformations.TransformationService
{
    /// <summary>
    /// Сервис, содержащий методы проверки типа объектов схемы и преобразования координат точек полигона.
    /// </summary>
    public sealed class ObjectCoordinatesTransformationService
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and used only to announce polygon point changes.
        /// </summary>
        private readonly IMessageMediator _messageMediator;
        #endregion // Fields

        #region Constructors

        public ObjectCoordinatesTransformationService()
        {
            _messageMediator = IoC.MessageMediator;
        }
        #endregion // Constructors

        #region Methods
        // Эти методы проверяют тип объекта.

        // Является полигоном
        public static bool CheckNodeIsPolygon(INode node)
        { return node.Template.Code == 1100; }

        // Является указателем севера
        public static bool CheckNodeIsNorthward(INode node)
        { return node.Template.Code == 9673; }

        // Является примечанием
        public static bool CheckNodeIsNote(INode node)
        { return node.Template.Code == 1004; }

        // Является позицией или копией позиции
        public static bool CheckNodeIsPositionOrPositionCopy(INode node)
        { return node.Template.Code == 1001 || node.Template.Code == 1006; }

        // Является скважиной
        public static bool CheckNodeIsBoreHole(INode node)
        { return node.Template.Code == 26092011; }

        // Является таблицей
        public static bool CheckNodeIsTable(INode node)
        { return node.Template.Code == 1101; }

        // Является сеткой
        public static bool CheckNodeIsGrid(INode node)
        { return node.Template.Code == 1007; }

        // Является перечнем условных знаков
        public static bool CheckNodeIsListOfConventions(INode node)
        { return node.Template.Code == 1005; }

        // Является легендой
        public static bool CheckNodeIsLegend(INode node)
        { return node.Template.Code == 1003; }

        // Является изображением
        public static bool CheckNodeIsImage(INode node)
        { return node.Template.Code == 1008; }


        /// <summary>
        /// Returns an empty array when the node has no value under "Polygon.Points" or the list is
        /// empty. Otherwise each point is offset by node.Location, so point (2, 3) on a node at
        /// (10, 20) becomes (12, 23). Any stored value that is not an IList&lt;Point&gt; makes the
        /// cast throw.
        /// </summary>
        public static IEnumerable<Point> GetPolygonPointsInAbsoluteCoordinates(INode node)
        {
            object polygonPoints = node["Polygon.Points"];
            
            if (polygonPoints == null)
                return new Point[0];

            var polygonPointsCollection = (IList<Point>) polygonPoints;
            if (!polygonPointsCollection.Any())
                return new Point[0];

            Point nodeLocation = node.Location;
            // ToArray computes the points now, so the result does not follow later moves of the
            // node.
            return polygonPointsCollection.Select(p => new Point(p.X + nodeLocation.X, p.Y + nodeLocation.Y)).ToArray();
        }

        /// <summary>
        /// Expects absolute points and stores them relative to the node. A null polygonPoints
        /// throws from Select. An empty sequence stores an empty string and an empty list and still
        /// sends the change message.
        /// </summary>
        public void        SavePolygonPoints(INode node, IEnumerable<Point> polygonPoints)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));

            var serialization = new StringBuilder();
            // Select is deferred, so the conversion runs point by point inside the loop below.
            IEnumerable<Point> токи = polygonPoints.Select(node.RelativeLocation);
            var list = new List<Point>();

            foreach (Point токе in токи)
            {
                // Adds the separator only before the second and later pairs, so relative points
                // (1.5, 2) and (3, 4) give "1.5#2;3#4".
                if (serialization.Length != 0)
                    serialization.Append(';');

                // Invariant culture keeps '.' as the decimal mark whatever the user's locale, so
                // the text reads the same everywhere.
                serialization.Append(токе.X.ToString(CultureInfo.InvariantCulture));
                serialization.Append('#');
                serialization.Append(токе.Y.ToString(CultureInfo.InvariantCulture));

                list.Add(new Point(токе.X, токе.Y));
            }

            // Text field and live list are written together so they hold the same points. The
            // message goes last, so listeners see both new values.
            node.CustomFields["Polygon.Points"] = serialization.ToString();
            node["Polygon.Points"] = list;

            _messageMediator.Send(new PolygonPointsChangedAction(node));
        }

        #endregion // Methods
    }
}
