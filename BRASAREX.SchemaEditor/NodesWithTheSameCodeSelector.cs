/*
 * Offers selecting the scene nodes returned for the clicked node's ItemCode, replacing the current
 * selection with them in one named container command.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    class NodesWithTheSameCodeSelector : ISimilarObjectsSelector
    {
        /// <summary>
        /// Set by IsApplicable and read by DisplayName, so the caption reflects the object last
        /// passed to IsApplicable. Until an applicable node has been passed, the caption is an
        /// empty string.
        /// </summary>
        private INode _currentNode;

        public string DisplayName
        {
            get
            {
                return _currentNode == null
                    ? ""
                    : String.Format(IoC.LanguageIsEnglish
                        ? "Objects of the same type: {0}"
                        : "Объекты на схеме того же типа: {0}", _currentNode.Template.DisplayName.ToLower());
            }
        }

        public double Priority
        {
            get { return 1; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            _currentNode = visualObject as INode;
            return _currentNode != null;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            var selectedNode = visualObject as INode;
            if (selectedNode == null)
                return;

            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string cmdStr = IoC.LanguageIsEnglish ? "Selecting objects of the same type" : "Выделение объектов на схеме одинакового типа";
                new ContainerCommand(cmdStr,
                    new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(IoC.Scene.Nodes(selectedNode.ItemCode).ToArray())).Execute().Register();
            });
        }
    }

}
