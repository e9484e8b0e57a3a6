/*
 * End-node indicator that labels consumer nodes with their required water flow, in the water flow
 * quantity. IsDisplayed admits only consumer nodes and then applies the rule of display mode or
 * per-node id. Value reads the stored demand.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
    internal class RequiredWaterFlowIndicator : RibEndNodeQuantityIndicator
    {
        /// <summary>
        /// Instance field. IsDisplayed looks it up in the node's own indicator set.
        /// </summary>
        public readonly Guid IdValue = new Guid("6028af00-422b-40a0-8218-5aa0a2e0bcfc");

        #region Protected Members

        public sealed override Guid Id { get { return IdValue; } }

        public sealed override Guid QuantityId { get { return WaterFlowQuantity.IdValue; } }

        public sealed override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Required water flow" : "Требуемый расход воды"; }
        }

        public sealed override string GroupName { get { return IoC.Language.Text(CommonUITextModule.WaterPipesId); } }

        public sealed override double GroupIndex { get { return 6; } }

        public sealed override double OrderIndex { get { return 12; } }

        public sealed override string ShortDisplayName { get { return "Qmin"; } }

        public sealed override bool IsDisplayed(IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException("endNode");
            // Nodes that are not consumers never show the label, even with the demands mode on or
            // the id set on the node.
            if (RibEndNodeProperties.NodeType(endNode) != NodeTypes.Consumer)
                return false;
            // Fully qualified, but this is the same class as the IoC alias. With the mode on,
            // every consumer node shows the label. Otherwise only nodes carrying this id show it.
            if (BRASAREX.WelmeRen.Common.IoC.Scene.HasDisplayModeEnabled(DisplayWaterFlowDemandsMode.ModeId))
                return true;
            return endNode.HasIndicator(IdValue);
        }


        public override object Value(IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException("endNode");
            // This does not check the node type and returns the stored demand for any node. Only
            // IsDisplayed filters by type.
            return RibEndNodeProperties.FlowDemand(endNode);
        }

        #endregion
    }
}
