/*
 * Drives mouse resizing of image nodes through three corner handles: bottom-right resizes both
 * sides, top-right the width and bottom-left the height. IsApplicable and Move pick the node and
 * handle, and Move also records the starting size. MoveNext applies each further drag delta, Stop
 * notifies the scene and Restore puts the recorded size back. This state lives in fields shared
 * between those calls, and CreateNew supplies a fresh instance.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	internal class ImageResizeHandler : IVisualObjectMovementHandler
	{
		INode _node;
		double _initialWidth;
		double _initialHeight;
		ResizeModes _resizeMode;

		#region IVisualObjectMovementHandler

		public double Priority
		{
			get { return 10; }
		}

		public bool IsApplicable(IVisualObject visualObject, Point mouseLocation)
		{
			_node = visualObject as INode;
			if (_node == null)
				return false;
			if (_node.ItemCode != VisualImage.CodeValue)
				return false;
			var resizeMode = ResizeMode(_node, mouseLocation);
			return resizeMode != ResizeModes.None;
		}

		ResizeModes ResizeMode(INode node, Point mouseLocation)
		{
			// Handles are tested in a fixed order, so where their radii overlap on a tiny image,
			// bottom-right wins.
			var perimeter = node.Perimeter();
			if (mouseLocation.DistanceIsLessThan(perimeter.BottomRight, VisualImage.ResizePointRadius))
				return ResizeModes.WidthAndHeight;
			if (mouseLocation.DistanceIsLessThan(perimeter.TopRight, VisualImage.ResizePointRadius))
				return ResizeModes.Width;
			if (mouseLocation.DistanceIsLessThan(perimeter.BottomLeft, VisualImage.ResizePointRadius))
				return ResizeModes.Height;
			return ResizeModes.None;
		}

		public bool Move(IVisualObject visualObject, Vector vector, Point newLocation)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");
			_node = visualObject as INode;
			if (_node == null)
				return false;

			_initialWidth = _node.Width();
			_initialHeight = _node.Height();
			// The handle is found from the pointer position before this delta, because the pointer
			// has already moved by the time Move runs.
			var prevLocation = newLocation - vector;
			_resizeMode = ResizeMode(_node, prevLocation);
			Resize(vector);

			return true;
		}

		public void MoveNext(Vector vector, Point newPosition)
		{
			if (_node == null)
				return;
			Resize(vector);
		}

		void Resize(Vector delta)
		{
			switch (_resizeMode) {
				case ResizeModes.Width:
					_node.SetWidth(_node.Width() + delta.X);
					break;

				case ResizeModes.Height:
					// With the ratio kept, a vertical drag changes the width, and the drawn height
					// follows through CalculateHeight.
					if (_node.KeepAspectRatio())
						_node.SetWidth(_node.Width() + delta.Y);
					else
						_node.SetHeight(_node.Height() + delta.Y);
					break;

				case ResizeModes.WidthAndHeight:
					_node.SetWidth(_node.Width() + delta.X);
					if (!_node.KeepAspectRatio())
						_node.SetHeight(_node.Height() + delta.Y);
					break;
			}
		}

		public void Stop()
		{
			if (_node == null)
				return;
			IoC.Scene.RaiseVisualObjectChanged(_node);
		}

		public void Restore()
		{
			if (_node == null)
				return;
			_node.SetWidth(_initialWidth);
			_node.SetHeight(_initialHeight);
			IoC.Scene.RaiseVisualObjectChanged(_node);
		}

		public IVisualObjectMovementHandler CreateNew()
		{
			return new ImageResizeHandler();
		}

		#endregion

		enum ResizeModes
		{
			None,
			Width,
			Height,
			WidthAndHeight,
		}
	}
}
