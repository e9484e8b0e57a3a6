using System.Windows;
namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// This interface extends IVisualObject movement logic by adding specific hadnlers based on different visual object types.
    /// 
    /// </summary>
    public interface IVisualObjectMovementHandler
    {
        /// <summary>
        /// Handler priority. -1 by default (if handler is not moving).
        /// </summary>
        double Priority { get; }

        /// <summary>
        /// Returns true if visualObject types is supported by movement handler.
        /// </summary>
        bool IsApplicable(IVisualObject visualObject, Point currentLocation);

        /// <summary>
        /// Performs visualObject moving.
        /// </summary>
        /// <returns>True if movement finished successfully.</returns>
        bool Move(IVisualObject visualObject, Vector vector, Point newLocation);
        /// <summary>
        /// Continues a drag that Move started.
        /// </summary>
        void MoveNext(Vector vector, Point newLocation);
        /// <summary>
        /// Ends the current drag.
        /// </summary>
        void Stop();


        /// <summary>
        /// Restore movement result.
        /// </summary>
        void Restore();
        /// <summary>
        /// Returns a fresh handler, so each movement keeps its own state for Restore.
        /// </summary>
        IVisualObjectMovementHandler CreateNew();
    }
}
