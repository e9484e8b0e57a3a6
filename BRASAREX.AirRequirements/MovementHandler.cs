/*
 * After a visual object moves, raises the air-consumer relocation shell event, but only for rib
 * items whose template reports an air component type; other objects are ignored.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class MovementHandler : IVisualObjectAfterMovementHandler
	{
		public void RegisterMovement(IVisualObject visualObject)
		{
			var ribItem = visualObject as IRibItem;
			if (ribItem == null) return;
			var componentType = ribItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
			if (componentType != null)
			{
				IoC.Shell.RaiseShellEvent(MinQIndicator.AirConsumerRelocationEventId);
			}
		}
	}
}
