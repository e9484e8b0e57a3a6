/*
 * Undoable scene command that sets the wall temperature of one rib end node and redraws that node.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SetNodeWallTCommand : SceneCommandBase
	{
		public SetNodeWallTCommand( IRibEndNode node, double newWallT )
		{
			if ( node == null )
				throw new System.ArgumentNullException( "node" );

			this.Node = node;
			this.NewWallT = newWallT;
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Setting the airway wall temperature" : "Задание температуры стенок у выработки"; }
		}

		protected override bool ExecuteInternal()
		{
			// The old value is read when the command runs, not in the constructor, so it reflects
			// the node's state at that moment; UndoInternal writes it back.
			OldWallT = RibEndNodeHeatProperties.WallT( Node );
			RibEndNodeHeatProperties.SetWallT( Node, NewWallT );
			// Each write is followed by the change event and then Render, on both execute and
			// undo, so observers and the node's drawing stay in step.
			IoC.Scene.RaiseVisualObjectChanged( Node );
			Node.Render();

			return true;
		}

		protected override void UndoInternal()
		{
			RibEndNodeHeatProperties.SetWallT( Node, OldWallT );
			IoC.Scene.RaiseVisualObjectChanged( Node );
			Node.Render();
		}

		public IRibEndNode Node { get; set; }
		public double NewWallT { get; set; }
		public double OldWallT { get; set; }
	}
}
