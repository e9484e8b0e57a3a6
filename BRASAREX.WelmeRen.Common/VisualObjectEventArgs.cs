using System;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// The scene objects that were added, removed or changed; a change may also name a layer.
    /// </summary>
    public class VisualObjectEventArgs : EventArgs
    {
        public VisualObjectEventArgs(object[] targetObjects)
        {
            TargetObjects = targetObjects ?? new object[0];
        }

        public object[] TargetObjects { get; }

        /// <summary>
        /// The first of TargetObjects, or null.
        /// </summary>
        public object TargetObject => TargetObjects.FirstOrDefault();
    }
}
