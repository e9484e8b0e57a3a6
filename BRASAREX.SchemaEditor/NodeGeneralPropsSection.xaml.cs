using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Панель общих свойств узлов схемы.
    /// </summary>
    partial class NodeGeneralPropsSection : UserControl, IVisualObjectPropertiesSection
    {
        public NodeGeneralPropsSection()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection members
        public Guid Id => new Guid("23fd29a8-5c63-4e21-950c-e1f8cac6f404");

        public double OrderIndex => 1000;

        public string DisplayName => IoC.LanguageIsEnglish ? "General Properties" : "Общие свойства"; // Tab header in a schema properties panel.

        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId); // Tab header in a bottom panel.

        public double TabOrderIndex => 1;

        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode;
        }

        IEnumerable<INode> SelectedNodes => IoC.Scene.SelectedObjects.OfType<INode>();

        /// <summary>
        /// Wraps the angle into the 0 to 360 range in steps of 360. Example: 370 becomes 10, and
        /// -30 becomes 330.
        /// </summary>
        double CoerceAngle(double angle)
        {
            double direction = angle > 0 ? -1 : 1;

            while (angle < 0 || angle > 360)
            {
                angle += direction * 360;
            }

            return angle;
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Синхронизирует панель со свойствами в настраиваемом объекте.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);

            if (!_editedNodes.Any())
            {
                return;
            }

            var firstNode = _editedNodes.First();

            // The angle row appears only when every selected node has a rotation point; if any
            // node lacks one the row is hidden, and Save then skips the angle.
            if (_editedNodes.All(n => n.Template.RotationPoint.HasValue))
            { // Свойство "Угол поворота" показывается только для объектов, поворачиваемых относительно центра.
                _tAngle.Visibility = Visibility.Visible;
                _tbAngle.Visibility = Visibility.Visible;

                // Angles within 0.01 of the first node's angle count as equal; the shown value is
                // wrapped into 0 to 360.
                if (_editedNodes.All(n => Math.Abs(n.RotationAngle - firstNode.RotationAngle) < 0.01))
                { // Значение угла у всех узлов одинаково.
                    _tbAngle.SetSelectedValue(CoerceAngle(firstNode.RotationAngle));
                }
                else
                { // Разные значения угла у узлов.
                    _tbAngle.SetSelectedValue(null);
                }
            }
            else
            { // Не у всех узлов есть точка поворота.
                _tAngle.Visibility = Visibility.Collapsed;
                _tbAngle.Visibility = Visibility.Collapsed;
            }

            if (_editedNodes.All(n => Math.Abs(n.RefMarkLineThickness - firstNode.RefMarkLineThickness) < 0.01))
            { // Значение толщины выноски у всех узлов одинаково.
                // The thickness is kept in pixels and shown in millimetres; Save converts it back
                // the other way.
                _tbRefLineThickness.SetSelectedValue(Conversions.FromPixelToMm(firstNode.RefMarkLineThickness));
            }
            else
            { // Разные значения толщины выноски у узлов.
                _tbRefLineThickness.SetSelectedValue(null);
            }
        }

        /// <summary>
        /// Передает изменения свойств из панели в редактируемый объект.
        /// Если есть обязательные поля, то возвращает команду изменения свойств редактируемого объекта.
        /// В противном случае возвращает null.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedNodes.Count; i++)
            {
                var node = _editedNodes[i];

                // Visibility is what Initialize set, so the angle is applied only when every node
                // can rotate.
                if (_tbAngle.Visibility == Visibility.Visible)
                {
                    _tbAngle.ReadSelectedValueFromText();

                    if (_tbAngle.SelectedValue.HasValue)
                    {
                        // A node is rotated only when the typed angle differs from its current
                        // angle by more than 0.01, which leaves already-matching nodes untouched.
                        if (Math.Abs(_tbAngle.SelectedValue.Value - node.RotationAngle) > 0.01)
                        {
                            // The typed angle goes to RotateNode as entered, without CoerceAngle.
                            NodeRotationHandler.RotateNode(node, _tbAngle.SelectedValue.Value);
                        }
                    }
                }

                _tbRefLineThickness.ReadSelectedValueFromText();

                // An empty or invalid value leaves the thickness unchanged, so a mixed selection
                // keeps each node's own value.
                if (_tbRefLineThickness.SelectedValue.HasValue && _tbRefLineThickness.SelectedValueIsValid())
                {
                    node.RefMarkLineThickness = Conversions.FromMmToPixel(_tbRefLineThickness.SelectedValue.Value);
                }
            }

            return null; // Здесь не нужно redo/undo.
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
        #endregion

        readonly List<INode> _editedNodes = new List<INode>();    // Редактируемые узлы схемы.
    }
}
