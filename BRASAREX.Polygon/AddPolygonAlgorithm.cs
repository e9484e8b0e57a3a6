/*
 * Drives the interactive drawing of a new polygon node. Start puts NewNode on the scene, and the
 * node follows the cursor until the first left click. After that click, the last vertex tracks the
 * cursor, and each left click fixes it and appends a new tracking vertex. A second click on nearly
 * the same spot, or Enter, drops the tracking vertex and finishes. A right click removes a vertex,
 * or cancels when too few remain, and Cancel takes NewNode off the scene.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	/// <summary>
	/// Алгоритм добавления полигона.
	/// </summary>
	internal class AddPolygonAlgorithm : ActionAlgorithm, IAddNodeAlgorithm
	{
		public Guid IdValue = new Guid("aa598346-b85d-42c3-acb2-7b5a964df8f3");

		/// <summary>
		/// Set to MainNodePositioning by Start and switched to AdditionalNodePositioning by the
		/// first left click; nothing shown here switches it back.
		/// </summary>
		private Stages _currentStage;


		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string Name
		{
			get { return IoC.LanguageIsEnglish ? "Adding Polygon" : "Добавление полигона"; }
		}

		public override bool ViewModesAreApplicable
		{
			get { return true; }
		}

		public INode NewNode
		{
			get; set;
		}


		public override void Start()
		{
			// NewNode must be assigned before Start, because it is added to the scene here.
			IoC.Scene.AddVisualObject(NewNode);
			// Чтобы объект отобразился независимо от настроек
			IoC.Scene.EnabledDisplayEditMode();

			_currentStage = Stages.MainNodePositioning;
			if (IoC.StatusBar != null)
				IoC.StatusBar.Message = IoC.LanguageIsEnglish
				                        	? "Click at a place where the new polygon node should be, double-click to finish"
				                        	: "Щелкните в том месте, где нужно добавить вершину полигона (двойной щелчок - завершение)";

			base.Start();
		}

		public override void OnMouseDown(AlgorithmMouseEventArgs e)
		{
			base.OnMouseDown(e);

			Point point = CorrectedMouseLocation;
			Point relativePoint = NewNode.RelativeLocation(point);
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				var extraNodes = NewNode.ExtraNodes();
				// After each click the last two vertices coincide: the tracking vertex stays at
				// the click point and a new one is added there. A second click without moving, as
				// in a double-click, therefore finds them within 3 units, so the duplicate is
				// dropped and drawing ends.
				if (_currentStage == Stages.AdditionalNodePositioning && extraNodes.Count > 1)
				{
					Point lastPoint = extraNodes[extraNodes.Count - 1];
					Point prevPoint = extraNodes[extraNodes.Count - 2];
					if (lastPoint.DistanceIsLessThan(prevPoint, 3))
					{
						if (NewNode.ExtraNodes().Any())
							NewNode.RemoveExtraNode(NewNode.ExtraNodes().Count - 1);
						NewNode.Render(false);
						Finish();
						return;
					}
				}
				NewNode.AddExtraNode(relativePoint);
				_currentStage = Stages.AdditionalNodePositioning;
			}
			else if (e.RightButton == MouseButtonState.Pressed)
			{
				var extraNodes = NewNode.ExtraNodes();
				int index = extraNodes.Count;
				// With only the tracking vertex left, or none, a right click abandons the whole
				// polygon.
				if (index > 1)
				{
					NewNode.RemoveExtraNode(index - 1);
					--index;
					if (index > 1)
						LastClickedPoint = NewNode.AbsoluteLocation(extraNodes[index - 2]);
					else
						LastClickedPoint = NewNode.Location;
				}
				else
				{
					Cancel();
					return;
				}
			}

			NewNode.Render(false);
		}

		public override void OnMouseMove(AlgorithmMouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Vertices are stored relative to the node's Location, so the cursor position is
			// turned into an offset before it replaces the tracking vertex.
			if (_currentStage == Stages.AdditionalNodePositioning)
				NewNode.ReplaceExtraNode(NewNode.ExtraNodes().Count - 1, (Point)(CorrectedMouseLocation - NewNode.Location));
			else if (_currentStage == Stages.MainNodePositioning)
				NewNode.Location = CorrectedMouseLocation;

			NewNode.Render(false);
		}

		public override bool OnKeyDown(AlgorithmKeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				// Enter needs a fixed vertex plus the tracking one. The tracking vertex is removed
				// before finishing; with fewer vertices the drawing is cancelled.
				if (NewNode.ExtraNodes().Count > 1)
				{
					if (NewNode.ExtraNodes().Any())
						NewNode.RemoveExtraNode(NewNode.ExtraNodes().Count - 1);
					NewNode.Render(false);
					Finish();
					return true;
				}
				Cancel();
				return true;
			}
			return base.OnKeyDown(e);
		}

		public override void Cancel(IAlgorithm newAlgo = null)
		{
			base.Cancel(newAlgo);
			IoC.Scene.RemoveVisualObject(NewNode);
		}


		private enum Stages
		{
			MainNodePositioning,
			AdditionalNodePositioning
		}
	}
}
