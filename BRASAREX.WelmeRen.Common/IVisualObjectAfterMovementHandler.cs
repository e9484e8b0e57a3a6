namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// This interface additionally extends logic of movement handler 
    /// If movement of the current VisualObject requires movements of other VisualObjects.
    /// </summary>
    public interface IVisualObjectAfterMovementHandler
    {
         /// <summary>
         /// This method implements movement of other objects after the current object was moved. 
         /// </summary>
         /// <param name="visualObject"></param>
         void RegisterMovement(IVisualObject visualObject);
    }
}
