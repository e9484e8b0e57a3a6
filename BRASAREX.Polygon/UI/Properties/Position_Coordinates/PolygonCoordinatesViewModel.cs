using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.Polygon.UI.Properties.Position_Coordinates
{
	///<summary>
	///Класс реализации исходного состояния представления секции панели свойств, отображающей и позволяющей редактировать координаты расположения полигона.
	///</summary>
	public sealed class PolygonCoordinatesViewModel : ViewModelBase
	{
		///<summary>
		///Список графических объектов.
		///</summary>
		private readonly INode[] _editedNodes;

		///<summary>
		///Признак совпадения параметров текущего и стартового расположения графического объекта.
		///</summary>
		private readonly bool _isStartInitializer = true;

		///<summary>
		///Последний объект из списка графических объектов.
		///</summary>
		private INode Node { get; }

		///<summary>
		///Начальная координата графического объекта по оси Z.
		///</summary>
		public double StartNodeZ
		{
			// X, Y and Z are all converted with the elevation quantity, so they share one display
			// unit.
			get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation).Value;
			set
			{
				// True only inside the constructor, where the edit is limited to the last node.
				if(_isStartInitializer)
				{
					value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
					var z1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
					var z2 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value; ;
					ResetNodeLocation(Node, z1, z2, value);
				}
				else
				{
					// After construction, a Z edit applies to every edited node. Each keeps its
					// own north/east position while taking the new elevation.
					value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
					foreach(INode node in _editedNodes)
					{
						double x1, y1;
						if(Node == node)
						{
							x1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
							y1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
							ResetNodeLocation(node, x1, y1, value);
						}
						else
						{
							// Converting to display units and back keeps other nodes' X/Y on the
							// same rounding path as the last node.
							var x = IoC.Geolocation.NorthEast(node.Location, node.Elevation).X;
							var z1 = IoC.UnitDisplayValue(ElevationQuantity.IdValue, x).Value;
							var yv = IoC.Geolocation.NorthEast(node.Location, node.Elevation).Y;
							var z2 = IoC.UnitDisplayValue(ElevationQuantity.IdValue, yv).Value;
							x1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, z1).Value;
							y1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, z2).Value;
							ResetNodeLocation(node, x1, y1, value);
						}
					}
				}
				RaisePropertyChanged(nameof(StartNodeZ));
			}
		}

		///<summary>
		///Начальная координата графического объекта по оси X.
		///</summary>
		public double StartNodeX
		{
			get
			{
				var startNode = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).X;
				return IoC.UnitDisplayValue(ElevationQuantity.IdValue, startNode).Value;
			}
			set
			{
				// X and Y edits move only the last node, not the whole selection.
				value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
				var y1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
				var z1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
				ResetNodeLocation(Node, value, y1, z1);
				RaisePropertyChanged(nameof(StartNodeX));
			}
		}

		///<summary>
		///Начальная координата графического объекта по оси Y.
		///</summary>
		public double StartNodeY
		{
			get
			{
				var startNode = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).Y;
				return IoC.UnitDisplayValue(ElevationQuantity.IdValue, startNode).Value;
			}
			set
			{
				var x = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
				value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
				var z1 = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
				ResetNodeLocation(Node, x, value, z1);
				RaisePropertyChanged(nameof(StartNodeY));
			}
		}

		///<summary>
		///Единица измерения координат графического объекта.
		///</summary>
		public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);

		///<summary>
		///Точность округления значений координат графического объекта.
		///</summary>
		public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);

		///<summary>
		///Текущий режим работы рулетки.
		///</summary>
		public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

		///<summary>
		///Конструктор класса реализации исходного состояния представления секции панели свойств, отображающей и позволяющей редактировать координаты расположения полигона.
		///</summary>
		public PolygonCoordinatesViewModel([NotNull] INode[] editedNodes)
		{
			// The last node of the array drives the panel, so an empty array fails at Last().
			_editedNodes = editedNodes ?? throw new ArgumentNullException(nameof(editedNodes));
			Node = editedNodes.Last();
			// Runs the setter while the flag is still true, so the starting elevation is applied
			// to the last node only.
			StartNodeZ = IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation).Value;
			_isStartInitializer = false;
		}

		///<summary>
		///Изменяет расположение графического объекта.
		///</summary>
		private void ResetNodeLocation(INode node, double x, double y, double z)
		{
			// Input is north/east plus elevation; the screen position depends on both, so Location
			// and Elevation are set together before redrawing.
			var nodelocation = IoC.Geolocation.ScreenXY(new Point(x, y), z);
			node.Location = nodelocation;
			node.Elevation = z;
			node.Render();
		}

		///<summary>
		///Задает начальную координату графического объекта по оси Z.
		///</summary>
		public void UpdateCoordinate(double z) => StartNodeZ = z;
	}
}
