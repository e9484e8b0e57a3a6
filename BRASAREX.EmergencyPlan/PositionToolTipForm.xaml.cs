/*
 * Shows a tooltip-like form with a header and body for either a position or a rib item. Both
 * display methods fill the two text blocks and then call ConfigureForm, which reopens and shows
 * the form and hides the body when it is empty.
 */
namespace BRASAREX.EmergencyPlan
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// Interaction logic for PositionToolTipForm.xaml
	/// </summary>
	internal partial class PositionToolTipForm
	{      
		public PositionToolTipForm()
		{
			this.InitializeComponent();
			// The form stays hidden until a display method is first called.
			this.Visibility = System.Windows.Visibility.Hidden;
		}

		public void DisplayPosition(INode position)
		{
			if(position == null)
			{
				throw new System.ArgumentNullException(@"position");
			}
			// The text always describes the main position, so hovering any part of a position
			// shows the main position's name, scenario and description.
			INode mainPos = PositionProperties.MainPosition(position);
			string headerStr = string.Format(@"Позиция №{0}", PositionProperties.Name(mainPos));
			if(!string.IsNullOrEmpty(PositionProperties.ScenarioNumber(mainPos)))
			{
				headerStr = headerStr + string.Format(@" (сценарий {0})", PositionProperties.ScenarioNumber(mainPos));
			}
			tbHeader.Text = headerStr;
			tbBody.Text = PositionProperties.Description(mainPos);
			ConfigureForm();
		}

		public void DisplayRibItem(IRibItem ribItem)
		{
			if(ribItem == null)
			{
				throw new System.ArgumentNullException(@"ribItem");
			}
			tbHeader.Text = (ribItem.Template != null) ? ribItem.Template.DisplayName : string.Empty;
			if (!string.IsNullOrEmpty(ribItem.Description))
			{
				// The description and the notes go on separate lines; without a description, only
				// the notes are shown.
				tbBody.Text = ribItem.Description + "\n" + ribItem.Notes;
			}
			else
			{
				tbBody.Text = ribItem.Notes;
			}
			ConfigureForm();
		}
		
		private void ConfigureForm()
		{
			// Closing and reopening means an already open form is opened again for the new
			// content.
			this.IsOpen = false;
			this.IsOpen = true;
			this.Visibility = System.Windows.Visibility.Visible;
			tbBody.Visibility = string.IsNullOrEmpty(tbBody.Text) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
		}
	}
}
