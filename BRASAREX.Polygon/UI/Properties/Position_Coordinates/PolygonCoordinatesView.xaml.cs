using System;
using System.Windows;

namespace BRASAREX.Polygon.UI.Properties.Position_Coordinates
{
	///<summary>
	///Класс реализации представления секции панели свойств, отображающей и позволяющей редактировать координаты расположения полигона.
	///</summary>
	public partial class PolygonCoordinatesView
	{
		///<summary>
		///Конструктор класса реализации представления секции панели свойств, отображающей и позволяющей редактировать координаты расположения полигона.
		///</summary>
		public PolygonCoordinatesView()
		{
			InitializeComponent();

			// Fixed ids identify this section and its tab to the host panel.
			Id = new Guid("71814061-2a3d-4554-b99c-05631a9e0ef1");
			TabId = new Guid("12b9a649-b42e-4975-bc35-acafdc3da693");
			TabOrderIndex = 1;
			UI = this;
			NodeXTextBox = NodeXTxtBox.NumericTextBox;
			NodeYTextBox = NodeYTxtBox.NumericTextBox;
			NodeZTextBox = NodeZTxtBox.NumericTextBox;
			// Ties the section to polygon objects.
			ObjectCodeValue = Polygon.CodeValue;
		}

		/// <summary>
		/// Every field commits on losing focus; edits apply without a separate confirm step.
		/// </summary>
		private void NodeZTxtBoxOnLostFocus(object sender, RoutedEventArgs e) => Save();

		private void NodeXTxtBoxOnLostFocus(object sender, RoutedEventArgs e) => Save();

		private void NodeYTxtBoxOnLostFocus(object sender, RoutedEventArgs e) => Save();
	}
}
