/*
 * Detaches a rib from every rib it shares an end node with. For each end whose node has more than
 * one adjacent rib, the rib is removed from that shared node and gets a copy of it instead. The
 * copy is added to the rib's layer level when there is one, and then rendered. The shared nodes
 * are kept, so that undo can take the copies out of the scene and give the original nodes back to
 * the rib.
 */
namespace BRASAREX.SchemaEditor
{
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    internal class DisconnectRibFromOtherRibsCommand : SceneCommandBase
    {
        private readonly IRib _rib;

        /// <summary>
        /// Set only for an end that was actually split off; null means that end was left as it was,
        /// and undo skips it.
        /// </summary>
        private IRibEndNode _oldCombinedFromNode;
        private IRibEndNode _oldCombinedToNode;

        public DisconnectRibFromOtherRibsCommand(IRib rib)
        {
            if (rib is null)
            {
                throw new System.ArgumentNullException("rib");
            }
            _rib = rib;
        }

        public override string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Disconnecting airways"
                : "Отсоединение выработки от других выработок";

        protected override bool ExecuteInternal()
        {
            bool isExecuted = false;

            if (_rib.FromNode.AdjacentRibs.Count() > 1)
            {
                _oldCombinedFromNode = _rib.FromNode;
                // The rib is removed from the shared node before the copy replaces it, so the
                // other ribs stay on the original node.
                _oldCombinedFromNode.RemoveAdjacentRib(_rib);
                _rib.FromNode = (IRibEndNode)_oldCombinedFromNode.Copy(false, false, false);

                // A rib with no layer level gets no AddVisualObject call for its new node; the
                // node is still rendered below.
                if (_rib.LayerLevel != null)
                {
                    _rib.LayerLevel.AddVisualObject(_rib.FromNode);
                }

                _rib.FromNode.Render(false);
                isExecuted = true;
            }

            if (_rib.ToNode.AdjacentRibs.Count() > 1)
            {
                _oldCombinedToNode = _rib.ToNode;
                _oldCombinedToNode.RemoveAdjacentRib(_rib);
                _rib.ToNode = (IRibEndNode)_oldCombinedToNode.Copy(false, false, false);

                if (_rib.LayerLevel != null)
                {
                    _rib.LayerLevel.AddVisualObject(_rib.ToNode);
                }

                _rib.ToNode.Render(false);
                isExecuted = true;
            }

            _rib.Render(false);

            // False when neither end was shared, e.g. a rib whose two end nodes each touch only
            // this rib.
            return isExecuted;
        }

        protected override void UndoInternal()
        {
            if (_oldCombinedFromNode != null)
            {
                IoC.Scene.RemoveVisualObject(_rib.FromNode);
                _rib.FromNode = _oldCombinedFromNode;
                _rib.FromNode.Render(false);
            }

            if (_oldCombinedToNode != null)
            {
                IoC.Scene.RemoveVisualObject(_rib.ToNode);
                _rib.ToNode = _oldCombinedToNode;
                _rib.ToNode.Render(false);
            }

            _rib.Render(false);
        }
    }
}
