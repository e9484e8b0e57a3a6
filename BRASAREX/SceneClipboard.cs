/*
 * Shared clipboard for scene objects. It holds the objects that were cut or copied and raises
 * HasChanged whenever that set is replaced. Two maps pair source ids with copy ids and copies with
 * their objects during a paste. Clear resets everything, the cut flag included, while ClearCopies
 * empties only those two maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Буфер обмена схемы: вырезанные или скопированные объекты
	/// </summary>
	internal class SceneClipboard : ISceneClipboard
	{
		private static SceneClipboard _default;
		public static SceneClipboard Default
		{
			get { return _default ?? (_default = new SceneClipboard()); }
		}

		private IEnumerable<object> _objects;

		public IEnumerable<object> Objects
		{
			get { return _objects; }
			set
			{
				_objects = value;
				HasChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public IDictionary<Guid, Guid> ObjectIds { get; } = new Dictionary<Guid, Guid>();

		public IDictionary<Guid, IVisualObject> PostObjects { get; set; } = new Dictionary<Guid, IVisualObject>();

		public event EventHandler HasChanged;

		public bool IsCut { get; set; }

		public IList<IVisualObject> GetVisualObjects()
		{
			// A null object set gives an empty list, and objects that are not IVisualObject are
			// skipped.
			return (_objects ?? Enumerable.Empty<object>()).OfType<IVisualObject>().ToList();
		}

		public void Clear()
		{
			IsCut = false;
			ClearCopies();
			// Objects is set last and through the property, so HasChanged handlers already see
			// IsCut false and both maps empty.
			Objects = null;
		}

		/// <summary>
		/// Забыть соответствие копий и оригиналов прошлой вставки
		/// </summary>
		public void ClearCopies()
		{
			ObjectIds.Clear();
			PostObjects.Clear();
		}
	}
}
