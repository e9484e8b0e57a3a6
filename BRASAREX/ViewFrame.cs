/*
 * Holds a saved view of the scheme: a name, a rectangle given by its top-left corner and size,
 * projection settings, and an Id that is new for each instance unless it is set. Frame is rebuilt
 * from the four numbers on every read.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Сохранённый вид схемы: прямоугольник и параметры проекции
	/// </summary>
	internal class ViewFrame : IViewFrame
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public string Name { get; set; }
		/// <summary>
		/// WPF's Rect constructor throws ArgumentException for a negative width or height, so
		/// reading Frame fails if Width or Height was set negative.
		/// </summary>
		public Rect Frame => new Rect(TopLeftX, TopLeftY, Width, Height);
		public double TopLeftX { get; set; }
		public double TopLeftY { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public int ProjectionType { get; set; }
		public double GroundRotationAngle { get; set; }
		public double OYAngle { get; set; }
		public double OYDistortion { get; set; }
		public double OverheadAngle { get; set; }
		public double OZDistortion { get; set; }
	}
}
