/*
 * Code-behind for a properties panel that edits node reference marks whose node is not a position.
 * The constructor fixes the panel and tab Guids and tab order, and hands the three inner numeric
 * text boxes to the base class. Initialize builds a RefMarksViewModel and shows its start-node
 * coordinates with its unit and digit count; each coordinate box calls Save when it loses focus.
 */
using System.Linq;

namespace BRASAREX.WelmeRen.Common.Common.ObjectWithRefMarks.UI
{
    public partial class RefMarksProps : BaseObjectWithRefMarks
    {
        public RefMarksProps()
        {
            InitializeComponent();

            Id = new System.Guid("05469780-f164-4a38-aee9-e68e4762d483");
            TabId = new System.Guid("0e78279e-02c0-47e8-a408-136688a5fcbf");
            TabOrderIndex = 8;

            UI = this;
            NodeXTextBox = NodeXTxtBox.NumericTextBox;
            NodeYTextBox = NodeYTxtBox.NumericTextBox;
            NodeZTextBox = NodeZTxtBox.NumericTextBox;
        }

        public override void Initialize(IVisualObject visualObject)
        {
            // Takes every selected node reference mark in the scene, dropping those on position
            // nodes, the same test IsApplicable applies to a single object.
            var selectedObjects = IoC.Scene.SelectedObjects.OfType<INodeRefMark>().Where(rm => !rm.Node.IsPosition()).ToArray();

            var viewModel = new RefMarksViewModel(selectedObjects);
            ViewModel = viewModel;
            ShowCoordinates(viewModel.StartNodeX, viewModel.StartNodeY, viewModel.StartNodeZ, viewModel.CoordinatesUnit, viewModel.CoordinatesDigitsAfterComma);
        }

        public override bool IsApplicable(IVisualObject visualObject)
        {
            var refMark = visualObject as INodeRefMark;
            return refMark != null
                    && !refMark.Node.IsPosition();
        }

        private void NodeZTxtBoxOnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            Save();
        }

        private void NodeXTxtBoxOnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            Save();
        }

        private void NodeYTxtBoxOnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            Save();
        }
    }
}
