/*
 * Left-side shell panel that lists documents; it starts visible and is also available outside edit
 * mode. The shell calls Initialize, which creates a DocumentPanelVM as the data context, and that
 * constructor also registers the instance as DocumentPanelVM.Default for later import
 * notifications.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal partial class DocumentPanel : UserControl, IShellPanel, IComponentConnector
	{
		public static readonly Guid IdValue = new Guid("55AE4430-7879-4633-857B-500B7FB9BD12");
		public Guid Id
		{
			get
			{
				return IdValue;
			}
		}
		public string ContainerName
		{
			get
			{
				return "LeftPanel";
			}
		}
		public string ShortHeader
		{
			get
			{
				// The header follows the current UI language each time it is read.
				if (!IoC.LanguageIsEnglish)
				{
					return "Документы";
				}
				return "Documents";
			}
		}
		public double OrderIndex
		{
			get
			{
				return 10.0;
			}
		}
		public FrameworkElement UI
		{
			get
			{
				return this;
			}
		}
		public bool PanelIsVisible
		{
			get;
			set;
		}
		public bool IsForEditModeOnly
		{
			get
			{
				return false;
			}
		}
		public DocumentPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
		}
		public void Initialize()
		{
			base.DataContext = new DocumentPanelVM();
		}
		public void Activate()
		{
		}
		public void Deactivate()
		{
		}
	}
}
