/*
 * Undoable command that selects the given objects and moves the navigator viewport to frame them.
 * Execute records the viewport and selection, then runs a container of clear-then-add selection
 * commands that is registered as its own history entry. It then fits the viewport to the union of
 * the objects' perimeters. Undo registers a matching container that restores the recorded
 * selection and puts the old viewport back.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	public class MoveToSelectedObjectsCommand : SceneCommandBase
	{
		/// <summary>
		/// Smallest framed width and height, in the units Perimeter returns; a smaller box is
		/// padded evenly on both sides.
		/// </summary>
		private const double MinWidth = 300.0;

		private const double MinHeight = 300.0;

		private readonly IVisualObject[] _objectsToMove;

		private System.Windows.Rect _previousViewport;

		private System.Collections.Generic.IEnumerable<IVisualObject> _previousSelectedObjects;

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Переход к объектам";
				return "Move to objects";
			}
		}

		public MoveToSelectedObjectsCommand(params IVisualObject[] objectsToMove)
		{
			_objectsToMove = objectsToMove ?? throw new System.ArgumentNullException("objectsToMove");
		}


		protected override bool ExecuteInternal()
		{
			_previousViewport = IoC.Navigator.Viewport;
			_previousSelectedObjects = IoC.Scene.SelectedObjects;
			new ContainerCommand(IoC.LanguageIsEnglish ? "Selecting objects" : "Выделение объектов", new ISceneCommand[2]
			{
				new ClearSelectionCommand(),
				new AddSelectedObjectsCommand(_objectsToMove)
			}).Execute().Register();
			double left = double.MaxValue;
			double right = double.MinValue;
			double top = double.MaxValue;
			double bottom = double.MinValue;
			foreach (IVisualObject visualObject in _objectsToMove) {
				Rect rect = visualObject.Perimeter();
				if (!(rect == Rect.Empty)) {
					left = Math.Min(rect.Left, left);
					right = Math.Max(rect.Right, right);
					top = Math.Min(rect.Top, top);
					bottom = Math.Max(rect.Bottom, bottom);
				}
			}
			// No object had a non-empty perimeter, so the bounds kept their initial extremes; the
			// selection stays changed and the viewport is left alone.
			if (left > right)
				return true;
			double width = right - left;
			double height = bottom - top;
			if (width.CompareTo(MinWidth) < 0) {
				// For example, a box 100 wide gets 100 added on each side, which brings it to
				// exactly 300.
				double delta = (MinWidth - width) / 2.0;
				right += delta;
				left -= delta;
			}
			if (height.CompareTo(MinHeight) < 0) {
				double delta = (MinHeight - height) / 2.0;
				bottom += delta;
				top -= delta;
			}
			Rect viewport = IoC.Scene.ScaleToScreenSize(new Rect(left, top, right - left, bottom - top));
			IoC.Navigator.Viewport = viewport;
			return true;
		}

		protected override void UndoInternal()
		{
			new ContainerCommand(IoC.LanguageIsEnglish ? "Undo selecting objects" : "Отмена выделения объектов", new ISceneCommand[2]
			{
				new ClearSelectionCommand(),
				new AddSelectedObjectsCommand(_previousSelectedObjects.ToArray())
			}).Execute().Register();
			IoC.Navigator.Viewport = _previousViewport;
		}
	}
}
