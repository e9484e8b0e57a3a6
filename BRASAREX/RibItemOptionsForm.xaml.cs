/*
 * Options page for rib items: the default scale and whether airflow arrows are drawn above ribs.
 * Values load from the shared RibItemOptions into the controls and are written back on Save, with
 * the scale shown in screen units and converted back before it is stored.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal partial class RibItemOptionsForm : UserControl, IOptionsForm, IComponentConnector
	{
		public static readonly Guid IdValue = new Guid("4ECCC406-A000-4A79-8D36-8BD3B193882B");
		public Guid Id
		{
			get
			{
				return IdValue;
			}
		}
		public RibItemOptionsForm()
		{
			InitializeComponent();
		}
		public string DisplayName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RibItemsId);
			}
		}
		public double OrderIndex
		{
			get
			{
				return 2.8;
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
			_tbScale.SetSelectedValue(Conversions.ToScreenScale(RibItemOptions.Default.DefaultScale));
			_cbArrowsAreAbove.IsChecked = RibItemOptions.Default.AirflowArrowAreAboveRibs;
		}
		public void Save()
		{
			_tbScale.ReadSelectedValueFromText();
			// An empty or invalid scale leaves the stored scale unchanged.
			if (_tbScale.SelectedValue.HasValue && _tbScale.SelectedValueIsValid())
			{
				RibItemOptions.Default.DefaultScale = Conversions.FromScreenScale(_tbScale.SelectedValue.Value);
			}
			// Both an unchecked and an indeterminate box store false.
			RibItemOptions.Default.AirflowArrowAreAboveRibs = _cbArrowsAreAbove.IsChecked == true;
		}
	}
}
