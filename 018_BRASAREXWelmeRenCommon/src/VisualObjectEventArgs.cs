using System;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// The scene objects that were added, removed or changed.
    /// </summary>
    public class VisualObjectEventArgs : EventArgs
    {
        public VisualObjectEventArgs(IVisualObject[] targetObjects)
        {
            TargetObjects = targetObjects ?? new IVisualObject[0];
        }

        public IVisualObject[] TargetObjects { get; }

        /// <summary>
        /// The first of TargetObjects, or null.
        /// </summary>
        public IVisualObject TargetObject => TargetObjects.FirstOrDefault();
    }
}
