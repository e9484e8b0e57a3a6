/*
 * Adds a reference mark to a node and places it just outside the node. It takes the node
 * template's perimeter in relative coordinates and draws the circle that encloses it. The mark
 * goes on that circle at an angle that a counter shared by all instances steps forward. The point
 * is converted to absolute coordinates, the mark is added to the scene and the node is
 * re-rendered. Undo removes the mark through NodeRefMarkDeleteHandler.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Core;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Добавление выноски на объект
    /// </summary>
    class AddNodeRefMarkCommand : SceneCommandBase
    {

        public AddNodeRefMarkCommand(INode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            _node = node;
        }


        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Adding a new reference line" : "Добавление новой выноски";
            }
        }


        protected override bool ExecuteInternal()
        {
            Rect perimeter = _node.Template.Perimeter(); // В относительных координатах
            
            double cx = (perimeter.Left + perimeter.Right) / 2.0;
            double cy = (perimeter.Bottom + perimeter.Top) / 2.0;
            // The radius is half the perimeter's diagonal plus 10, so the point always lies
            // outside the rectangle; for a 30 by 40 perimeter, l = 25 + 10 = 35.
            double l = (Math.Sqrt(perimeter.Width * perimeter.Width + perimeter.Height * perimeter.Height) / 2.0) + 10;
            // The angle grows by pi/10 on each execution, so successive marks spread around the
            // node and repeat after 20; with index 5, sin is 1 and cos is 0, so the mark sits l to
            // the right of centre.
            double x = cx + l * Math.Sin(_globalIndex * Math.PI / 10);
            double y = cy + l * Math.Cos(_globalIndex * Math.PI / 10);

            Point refMarkRelativePoint = new Point(x, y); // В относительных координатах

            Point refMarkAbsPoint = _node.AbsoluteLocation(refMarkRelativePoint); // В абсолютных координатах

            _refMark = new NodeRefMark(_node) { Location = refMarkAbsPoint, Elevation = 0.0 };
            IoC.Scene.AddVisualObject(_refMark);
            _node.Render(false);
            // The counter is static, so every instance shares it, and undo does not step it back.
            _globalIndex++;
            return true;
        }


        protected override void UndoInternal()
        {
            // Undo does nothing if ExecuteInternal never created a mark.
            if (_refMark == null)
                return;
            NodeRefMarkDeleteHandler.DeleteRefMark(_refMark);
        }
        static int _globalIndex = 0;
        readonly INode _node;
        INodeRefMark _refMark;
    }
}
