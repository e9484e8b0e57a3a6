/*
 * Dialog that collects a rotation angle and an object scope. It remembers both in static fields
 * across openings, restoring them in the constructor and saving them on OK. ObjectsInScope turns
 * the chosen scope tag into a de-duplicated list of scene objects, and it is also called by other
 * forms. RotationAngle returns the entered angle converted to radians.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    public partial class RotateSchemaForm
    {
        /// <summary>
        /// Static, so they survive between dialog instances. They change only in OkClick, so a
        /// cancelled dialog leaves the last accepted values in place.
        /// </summary>
        static int _previousScopeIndex = 0;
        static double _previousAngle = 90;

        public RotateSchemaForm()
        {
            this.InitializeComponent();

            _cbScope.SelectedIndex = _previousScopeIndex;
            _tbAngle.SelectedValue = _previousAngle;
        }

        public double RotationAngle
        {
            get
            {
                // An empty or invalid angle gives a rotation of 0 rather than an error.
                if (!_tbAngle.SelectedValue.HasValue || !_tbAngle.SelectedValueIsValid())
                    return 0;
                return _tbAngle.SelectedValue.Value.FromDegreesToRadians();
            }
        }

        public IEnumerable<IVisualObject> TargetObjects => ObjectsInScope(_cbScope);

        /// <summary>
        /// Objects of the scope chosen in a scope box (whole schema, visible or selected objects);
        /// the move and scale forms use the same box.
        /// </summary>
        internal static IEnumerable<IVisualObject> ObjectsInScope(ComboBox scopeBox)
        {
                IScene scene = IoC.Scene;
                List<IVisualObject> objectsToMove = new List<IVisualObject>();

                // With nothing selected the scope falls back to the whole schema. A tag matching
                // none of the three branches returns an empty sequence.
                string movingScopeTag = scopeBox.SelectedItem != null ? (string)((ComboBoxItem)scopeBox.SelectedItem).Tag : "Schema";
                var nodesList = scene.Nodes();
                // This joins the visible and invisible node lists. In the Schema and
                // SelectedObjects scopes, nodes can be added both from here and from Nodes().
                var invisibleNodesList = scene.VisibleNodes().Concat(scene.InvisibleNodes());

                if (movingScopeTag == "Schema")
                {
                    objectsToMove.AddRange(scene.Ribs());
                    objectsToMove.AddRange(nodesList);
                    objectsToMove.AddRange(invisibleNodesList);
                }
                else if (movingScopeTag == "VisibleObjects")
                {
                    objectsToMove.AddRange(scene.VisibleRibs());
                    objectsToMove.AddRange(scene.VisibleNodes());
                    objectsToMove.AddRange(scene.VisibleObjects());
                }
                else if (movingScopeTag == "SelectedObjects")
                {
                    objectsToMove.AddRange(scene.Ribs().Where(r => r.IsSelected));
                    objectsToMove.AddRange(nodesList.Where(r => r.IsSelected));
                    objectsToMove.AddRange(invisibleNodesList.Where(r => r.IsSelected));
                }

                // Distinct removes objects added more than once by the overlapping lists above. It
                // uses the objects' default equality.
                return objectsToMove.Distinct();
        }

        void OkClick(object sender, RoutedEventArgs e)
        {
            _previousScopeIndex = _cbScope.SelectedIndex;
            // An invalid angle keeps the previously remembered angle instead of overwriting it.
            if (_tbAngle.SelectedValue.HasValue && _tbAngle.SelectedValueIsValid())
                _previousAngle = _tbAngle.SelectedValue.Value;
            this.DialogResult = true;
        }
    }
}
