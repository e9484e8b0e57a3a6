/*
 * Ribbon edit tab bound to the shared RibbonEditTabVM.Default instance. Its two handlers close the
 * rib-item gallery and the node gallery drop-downs after a choice is made, so neither list stays
 * open after a selection.
 */
using System;
using System.Windows;
using Fluent;
using BRASAREX.WelmeRen.Common;
using Button = Fluent.Button;

namespace BRASAREX.SchemaEditor
{
	partial class RibbonEditTab : RibbonTabItem, IRibbonTab
	{
		public static readonly Guid IdValue = new Guid("AEAA127C-714C-44AF-8EB3-9D680685DE43");
		public Guid Id { get { return IdValue; } }

		//Создать вкладку "Правка"
		public RibbonEditTab()
		{
			InitializeComponent();
			// Every instance of this tab binds to the same static view model, so state held there
			// is shared.
			DataContext = RibbonEditTabVM.Default;
		}

		#region общие

		public double OrderIndex { get { return 1; } }

		public FrameworkElement UI { get { return this; } }

		#endregion

		#region обработка выбора из списков вентвыработок и типов объектов

		private void AfterSelectingRibItem(object sender, RoutedEventArgs e)
		{
			//скрыть, если видим
			_ribItemGallery.IsDropDownOpen = false;
		}

		private void AfterSelectingNode(object sender, RoutedEventArgs e)
		{
			_nodeGallery.IsDropDownOpen = false;
		}

		#endregion

	}
}
