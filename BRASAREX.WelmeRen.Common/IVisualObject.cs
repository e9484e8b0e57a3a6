using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base contract for every drawable scene object.
    /// </summary>
    public interface IVisualObject : IPropertyBag, IObjectWithId
    {
        /// <summary>
        /// Dim is 0 (Invisible) by 1 (Visible)
        /// </summary>
        double VisualOpacity { get; set; }

        /// <summary>
        /// Selection and highlight flags are separate states.
        /// </summary>
        bool IsSelected { get; set; }
        bool IsHighlighted { get; set; }
        bool IsHighlightedOver { get; set; }
        /// <summary>
        /// Read-only; visibility is controlled elsewhere.
        /// </summary>
        bool IsVisible { get; }
        /// <summary>
        /// Flag picked up by IScene.RefreshObjectsWithInvalidRendering.
        /// </summary>
        bool HasInvalidRendering { get; set; }
        /// <summary>
        /// Drawing order key.
        /// </summary>
        double ZOrderIndex { get; }

        /// <summary>
        /// Selects an inner part at the given point and reports whether one was hit.
        /// </summary>
        bool SetInnerSelection(Point location);
        /// <summary>
        /// Visual rendering method
        /// </summary>
        void Render(DrawingContext ctx);
        /// <summary>
        /// Refreshes visual rendering
        /// </summary>
        void Render(bool forceRefresh = false);

        /// <summary>
        /// Enlarge and Reduce change size by a step and report whether they had any effect.
        /// </summary>
        bool Enlarge();
        bool Reduce();

        /// <summary>
        /// When false, the object must not be deleted on its own.
        /// </summary>
        bool CanBeDeletedIndependently { get; }

        /// <summary>
        /// By default partial overlap counts; when isFullyInside is true, the whole object must lie
        /// within rect.
        /// </summary>
        bool IsInside(Rect rect, bool isFullyInside = false);
        
        /// <summary>
        /// Reference mark helpers handle the marks attached to the object.
        /// </summary>
        bool IsRefMarksInside(Rect rect, bool refMarksSelect = false);
        List<IVisualObject> GetRefMarksInside(Rect rect);

        List<IVisualObject> GetRefMarks();

        bool IsRefMarksExists();
        bool IsRefMarksSelected();
        void DeselectRefMarks();

        bool IsPointInsideRefMarks(Point point);

        /// <summary>
        /// Tooltip text for the given cursor location.
        /// </summary>
        string InfoString(Point mouseLocation);
        /// <summary>
        /// Create a copy of visual object
        /// </summary>
        /// <param name="full">If it is false, then creates a flat copy</param>
        /// <returns></returns>
        IVisualObject Copy(bool full = false, bool fromPaste = false, bool isCut = false);

        /// <summary>
        /// Visual description entries for the object.
        /// </summary>
        SceneVisualInfo[] VisualDescription();

        /// <summary>
        /// Visual perimeter of the object
        /// </summary>
        Rect Perimeter();

        /// <summary>
        /// Recomputes where indicators are drawn.
        /// </summary>
        void RenderIndicatorsLocation();
    }
}
