using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common;
using Ninject;

// ReSharper disable CheckNamespace

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Base for schema objects drawn as WPF visuals; the IVisualObject members below are
	/// overridable defaults that report nothing, select nothing and copy nothing until a derived
	/// type overrides them.
	/// </summary>
	public abstract class VisualObject : DrawingVisual, IVisualObject
	{
		// ReSharper restore CheckNamespace

		public static IRenderCacheService RenderCache => IoC.RenderCache;

		#region Generic initialization

		/// <summary>
		/// Visual objects constructor.
		/// </summary>
		protected VisualObject()
		{
			// Each instance gets a fresh Id; it remains settable, so it can be replaced
			// afterwards.
			Id = Guid.NewGuid();

			// This goes through the virtual setter, so a derived override runs before the derived
			// constructor body.
			VisualOpacity = 1.0;
		}

		#endregion

		#region IVisualObject

		public Guid Id { get; set; }

		#region Selection & Highlighting

		private bool _isSelected;

		/// <summary>
		/// Indicates that current object is selected or not.
		/// </summary>
		public bool IsSelected {
			get => _isSelected;
			set {
				// Setting the same value raises no event and does not clear inner selection.
				if (_isSelected == value) return;
				_isSelected = value;

				// Clear inner selection
				if (!value) ClearInnerSelection();

				// Inner selection is cleared before the notification, so listeners already see it
				// cleared.
				OnPropertyChanged("IsSelected");
			}
		}

		/// <summary>
		/// Highlight flag.
		/// </summary>
		public bool IsHighlighted { get; set; }

		/// <summary>
		/// Is object highlighted and is mouse pointer its area.
		/// </summary>
		public bool IsHighlightedOver { get; set; }


		public bool HasInvalidRendering { get; set; }

		#endregion

		#region Visual properties

		/// <summary>
		/// Element Z-order mark.
		/// </summary>
		public virtual double ZOrderIndex => 0.0;

		public virtual double VisualOpacity { get; set; }

		#endregion

		#region Refresh and render members

		/// <summary>
		/// Sets inner item selection depending on passed location.
		/// </summary>
		/// <param name="location">The location that is used for inner selection chect.</param>
		/// <returns>True if object was selected.</returns>
		public virtual bool SetInnerSelection(Point location) => false;

		/// <summary>
		/// Clears own selection status.
		/// </summary>
		protected virtual void ClearInnerSelection()
		{
		}

		/// <summary>
		/// Renders visual object.
		/// </summary>
		public virtual void Render(DrawingContext ctx)
		{
		}

		#endregion

		#region Spatial members

		public virtual bool IsInside(Rect rect, bool isFullyInside = false) => false;
		public virtual bool IsRefMarksInside(Rect rect, bool refMarksSelect = false) => false;
		public virtual bool IsRefMarksExists() => false;
		public virtual bool IsRefMarksSelected() => false;
		public virtual List<IVisualObject> GetRefMarksInside(Rect rect) => null;
		public virtual List<IVisualObject> GetRefMarks() => null;
		public virtual void DeselectRefMarks()
		{
		}
		public virtual bool IsPointInsideRefMarks(Point point) => false;
		public virtual bool IsVisible {
			get {
				// General visiblility discard conditions
				if (this is ILayerLevelObject levelObject && levelObject.Layer != null && !levelObject.Layer.IsVisibleOnSchema)
					return false;
				// A null visible area means no area restriction.
				Rect? ar = IoC.Scene.VisibleArea;
				if (ar != null && !IsInside(ar.Value))
					return false;

				// Visiblity templates system
				if (_visibilityTemplates == null)
					_visibilityTemplates = (from t in IoC.Default.GetAll<IVisualObjectVisilibityTemplate>()
						where t.IsApplicable(this)
						orderby t.OrderIndex
						select t).ToArray();

				// Checked in OrderIndex order, and the first template that rejects the object
				// stops the check.
				for (int i = 0; i < _visibilityTemplates.Length; i++)
				{
					if (!_visibilityTemplates[i].CheckVisibility(this))
						return false;
				}

				return true;
			}
		}
		/// <summary>
		/// Does nothing unless the object implements IVisualObjectWithIndicators.
		/// </summary>
		public virtual void RenderIndicatorsLocation() => (this as IVisualObjectWithIndicators)?.RefreshIndicatorsLocation();

		private IVisualObjectVisilibityTemplate[] _visibilityTemplates;

		/// <summary>
		/// Performs rendering if rendering is allowed and object is visible.
		/// </summary>
		/// <param name="forceRefresh"></param>
		public virtual void Render(bool forceRefresh = false)
		{
			// A skipped draw is flagged so a later pass can redraw it. forceRefresh bypasses only
			// the viewport test; a missing scene or navigator, or a scene that forbids refresh,
			// still blocks drawing.
			if (IoC.Scene == null || IoC.Navigator == null ||
			    !IoC.Scene.RefreshIsAllowed ||
			    !forceRefresh && !IsInside(IoC.Navigator.Viewport) && !IsRefMarksInside(IoC.Navigator.Viewport))
			{
				HasInvalidRendering = true;
				return;
			}

			// RenderOpen replaces the previous drawing even when nothing is drawn, so an object
			// that turns out hidden below ends up blank rather than keeping its old picture.
			using (DrawingContext dc = RenderOpen())
			{
				// Rib end nodes still draw while pipe node display is enabled, even when IsVisible
				// is false. In the early return HasInvalidRendering keeps its previous value.
				if (!IsVisible && !(this is IRibEndNode && IoC.Scene.IsDisplayPipeNodeObjectsEnabled()))
					return;

				Render(dc);
				HasInvalidRendering = false;
			}
		}

		#endregion

		#region Enlarge/Reduce

		/// <summary>
		/// Performs size enlarge operation on itlself.
		/// </summary>
		/// <returns>True if operation was successfully performed.</returns>
		public virtual bool Enlarge() => false;

		/// <summary>
		/// Performs size reduce operation on itlself.
		/// </summary>
		/// <returns>True if operation was successfully performed.</returns>
		public virtual bool Reduce() => false;

		#endregion

		public virtual bool CanBeDeletedIndependently => true;

		/// <summary>
		/// Gets information text for the specified mouse location.
		/// </summary>
		/// <param name="mouseLocation">The mouse location.</param>
		/// <returns>Information text.</returns>
		public virtual string InfoString(Point mouseLocation) => string.Empty;

		/// <summary>
		/// Creates copy of the current VisualObject.
		/// </summary>
		/// <param name="full">Determines whether to copy all properties or basic properties</param>
		/// <param name="fromPaste">Determines whether is a Paste or SaveAsTpl operation</param>
		/// <returns>The clone.</returns>
		public IVisualObject Copy(bool full = false, bool fromPaste = false, bool isCut = false)
		{
			IVisualObject copy = CopyInternal(full, fromPaste, isCut);
			// The base CopyInternal returns null, so types that do not override it cannot be
			// copied, and no handler runs for them.
			if (copy == null)
				return null;

			IList<IVisualObjectCopyHandler> copyHandlers = IoC.CopyHandlers();
			// Handlers run in list order, each one only if it applies to the source object, and
			// they write into the same copy.
			for (int i = 0; i < copyHandlers.Count; i++)
			{
				if (copyHandlers[i].IsApplicable(this))
					copyHandlers[i].Copy(this, copy);
			}

			return copy;
		}

		/// <summary>
		/// Creates copy of current VisualObject. There's should no other object's state be copied except simple visual object's one.
		/// </summary>
		/// <param name="full">Determines whether to copy all properties or some (system or whatever you need).</param>
		/// <param name="fromPaste">Determines whether is a Paste or SaveAsTpl operation</param>
		/// <returns>The clone.</returns>
		protected virtual IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false) => null;

		/// <summary>
		/// Gets visual description of the current object.
		/// </summary>
		/// <returns>Visual description (information) of the visual object.</returns>
		public virtual SceneVisualInfo[] VisualDescription() => new SceneVisualInfo[] {};

		#endregion

		#region IPropertyBag

		private readonly Dictionary<string, object> _attachedProperties = new Dictionary<string, object>();

		/// <summary>
		/// Sets attached property.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="propertyValue"></param>
		public void SetAttachedProperty(string propertyName, object propertyValue)
		{
			if (propertyName == null)
				throw new ArgumentNullException(nameof(propertyName));

			// An existing value is overwritten, and null values are stored.
			_attachedProperties[propertyName] = propertyValue;
		}

		/// <summary>
		/// Gets attached property.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public object AttachedProperty(string propertyName)
		{
			if (propertyName == null)
				throw new ArgumentNullException(nameof(propertyName));

			// Returns null both for a missing name and for a stored null; use HasAttachedProperty
			// to tell them apart.
			return _attachedProperties.ContainsKey(propertyName)
				? _attachedProperties[propertyName]
				: null;
		}

		/// <summary>
		/// Determines whether contains attached property with the specified name.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public bool HasAttachedProperty(string propertyName)
		{
			if (propertyName == null)
				throw new ArgumentNullException(nameof(propertyName));

			return _attachedProperties.ContainsKey(propertyName);
		}

		/// <summary>
		/// Removes attached property.
		/// </summary>
		/// <param name="propertyName"></param>
		public void RemoveAttachedProperty(string propertyName)
		{
			if (propertyName == null)
				throw new ArgumentNullException(nameof(propertyName));

			// Removing a missing name does nothing.
			if (_attachedProperties.ContainsKey(propertyName))
				_attachedProperties.Remove(propertyName);
		}

		public virtual void ClearAttachedProperties() => _attachedProperties.Clear();

		/// <summary>
		/// Follows the same rules as the named methods, including the exception on a null name.
		/// </summary>
		public object this[string propertyName] {
			get => AttachedProperty(propertyName);
			set => SetAttachedProperty(propertyName, value);
		}

		#endregion

		public virtual Rect Perimeter() => Rect.Empty;

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called when a change to a property that was set in the markup occurs.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		#endregion
	}
}
