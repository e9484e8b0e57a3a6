/*
 * Options page for ribs: how new ribs are added and the default rib and border thickness.
 * Thicknesses are stored in pixels but edited in millimetres, so InitializeForm converts pixels to
 * mm and Save converts back. The combo box index maps directly to the AddRibModes value, so the
 * item order in the list must match the enum's numeric order.
 */
using System;
using System.CodeDom.Compiler;
using BRASAREX.WelmeRen.Common;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
namespace BRASAREX
{
	internal partial class RibOptionsForm : UserControl, IOptionsForm, IComponentConnector
	{
		public static readonly Guid IdValue = new Guid("DEEE2E8F-7F9B-4B2E-99E7-C444AF48CF77");
		public Guid Id
		{
			get
			{
				return IdValue;
			}
		}
		public RibOptionsForm()
		{
			InitializeComponent();
		}
		public string DisplayName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RibsId);
			}
		}
		public double OrderIndex
		{
			get
			{
				return 2.0;
			}
		}
		public FrameworkElement UI
		{
			get
			{
				return this;
			}
		}
		public void InitializeForm()
		{
			_cbAddMethod.SelectedIndex = (int)RibOptions.Default.AddRibMode;
			_tbDefaultRibThickness.SetSelectedValue(Conversions.FromPixelToMm(RibOptions.Default.DefaultThickness));
			_tbDefaultRibBorderThickness.SetSelectedValue(Conversions.FromPixelToMm(RibOptions.Default.DefaultBorderThickness));
		}
		public void Save()
		{
			// A missing or invalid thickness keeps the previous stored value; each field is
			// checked on its own.
			if (_tbDefaultRibThickness.SelectedValue.HasValue && _tbDefaultRibThickness.SelectedValueIsValid())
			{
				RibOptions.Default.DefaultThickness = Conversions.FromMmToPixel(_tbDefaultRibThickness.SelectedValue.Value);
			}
			if (_tbDefaultRibBorderThickness.SelectedValue.HasValue && _tbDefaultRibBorderThickness.SelectedValueIsValid())
			{
				RibOptions.Default.DefaultBorderThickness = Conversions.FromMmToPixel(_tbDefaultRibBorderThickness.SelectedValue.Value);
			}
			// Index -1 means nothing is selected, so the mode is left as it was.
			if (_cbAddMethod.SelectedIndex >= 0)
			{
				RibOptions.Default.AddRibMode = (AddRibModes)_cbAddMethod.SelectedIndex;
			}
		}
	}
}
