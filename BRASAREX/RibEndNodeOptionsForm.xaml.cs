/*
 * Options page for the default color of rib end nodes. InitializeForm copies the current
 * RibEndNodeOptions color into the color picker, and Save writes the picked color back to the same
 * shared options object.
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
	internal partial class RibEndNodeOptionsForm : UserControl, IOptionsForm, IComponentConnector
	{
		public static readonly Guid IdValue = new Guid("14B2CFEE-9392-49B1-AE2E-A934312DF9DC");
		public Guid Id
		{
			get
			{
				return IdValue;
			}
		}
		public RibEndNodeOptionsForm()
		{
			InitializeComponent();
		}
		public string DisplayName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RibEndNodesId);
			}
		}
		public double OrderIndex
		{
			get
			{
				return 2.9;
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
			_cpColor.SelectedColor = RibEndNodeOptions.Default.DefaultColor;
		}
		public void Save()
		{
			// The picked color is stored as is, with no check.
			RibEndNodeOptions.Default.DefaultColor = _cpColor.SelectedColor;
		}
	}
}
