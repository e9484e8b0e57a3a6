/*
 * Dialog that edits one SealWall in place. The constructor labels the controls and loads the
 * wall's name, type, surface, pressure drop and leakage. Picking a template from the current
 * method's SealWallTemplates overwrites every one of those fields except the surface. OK writes
 * all fields back to the wall and closes the dialog with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Окно свойств стенки перемычки: название, тип, покрытие, перепад давления и расход утечки
	/// (можно взять из шаблонов выбранной методики)
	/// </summary>
	internal partial class SealWallForm : Window
	{
		private readonly SealWall _wall;

		public SealWallForm(SealWall wall, Window ownerWindow)
		{
			_wall = wall ?? throw new ArgumentNullException(nameof(wall));
			InitializeComponent();
			Owner = ownerWindow;

			var english = IoC.LanguageIsEnglish;
			Title = english ? "Bulkhead" : "Перемычка";
			_btCancel.Content = english ? "Cancel" : "Отмена";
			_tTemplate.Text = english ? "Template:" : "Шаблон:";
			_tName.Text = english ? "Name:" : "Название:";
			_tWallType.Text = english ? "Type:" : "Тип:";
			_cbiStopping.Content = english ? "Stopping" : "Перемычка";
			_cbiSingleLeafDoor.Content = english ? "Single-leaf door" : "Одностворчатая дверь";
			_cbiDoubleLeafDoor.Content = english ? "Double-leaf door" : "Двустворчатая дверь";
			_tSurface.Text = english ? "Surface:" : "Покрытие:";
			_cbiNone.Content = english ? "None" : "Нет";
			_cbiPolyurethane.Content = english ? "Polyurethane" : "Полиуретан";
			_tDeltaP.Text = english ? "Pressure drop:" : "Перепад давления:";
			_tQ.Text = english ? "Air leakage:" : "Утечка воздуха:";

			_cbTemplate.ItemsSource = AirService.Default.Method().SealWallTemplates;
			_tbName.Text = wall.DisplayName;
			_cbWallType.SelectedIndex = (int)wall.WallType;
			_cbSurface.SelectedIndex = (int)wall.Surface;
			_tbDeltaP.Configure(AirPressureQuantity.IdValue, wall.DeltaP);
			_tbQ.Configure(AirQQuantity.IdValue, wall.Q);
		}

		private void CbTemplateSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A cleared selection, or an item that is not a SealWallTemplate, leaves the fields as
			// they are.
			if (!(_cbTemplate.SelectedItem is SealWallTemplate template))
				return;

			_tbName.Text = template.DisplayName;
			_cbWallType.SelectedIndex = (int)template.WallType;
			_tbDeltaP.Configure(AirPressureQuantity.IdValue, template.DeltaP);
			_tbQ.Configure(AirQQuantity.IdValue, template.Q);
		}

		private void BtOkClick(object sender, RoutedEventArgs e)
		{
			_wall.DisplayName = _tbName.Text;
			// An unselected combo (-1) is stored as the enum member with value 0, and the surface
			// is handled the same way.
			_wall.WallType = (SealWallTypes)Math.Max(0, _cbWallType.SelectedIndex);
			_wall.Surface = (SealWallSurfaces)Math.Max(0, _cbSurface.SelectedIndex);
			_tbDeltaP.ReadValue(AirPressureQuantity.IdValue, false, p => _wall.DeltaP = p.Value);
			_tbQ.ReadValue(AirQQuantity.IdValue, false, q => _wall.Q = q.Value);
			// Setting DialogResult closes the window and makes ShowDialog return true.
			DialogResult = true;
		}
	}
}
