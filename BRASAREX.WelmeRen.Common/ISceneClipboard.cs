using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface ISceneClipboard
    {
        /// <summary>
        /// List contains cut or copy objects
        /// </summary>
        IEnumerable<object> Objects { get; set; }

        /// <summary>
        /// Maps Guid to Guid for objects held in the clipboard.
        /// </summary>
        IDictionary<Guid, Guid> ObjectIds { get; }

        /// <summary>
        /// Post object for copying
        /// </summary>
        IDictionary<Guid, IVisualObject> PostObjects { get; set; }
        /// <summary>
        /// Raised when the clipboard content changes.
        /// </summary>
        event EventHandler HasChanged;
        /// <summary>
        /// True when the held objects came from a cut rather than a copy.
        /// </summary>
        bool IsCut { get; set; }

        IList<IVisualObject> GetVisualObjects();

        void Clear();
        void ClearCopies();
    }
}
