/*
 * Properties-panel section with a three-state check box for each registered rib indicator, grouped
 * by GroupName. Initialize snapshots the selected ribs and builds one IndicatorVM per indicator
 * from that snapshot. Save writes every box that is not indeterminate back to each rib in the
 * snapshot. The section applies to a rib only while none of its inner nodes is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	partial class RibIndicatorProps : UserControl, IVisualObjectPropertiesSection
	{
		public RibIndicatorProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection Members

		#region статические

		public Guid Id { get { return new Guid("2284aa3b-c200-484a-8e42-01b6d03b8e38"); } }

		public double OrderIndex { get { return 1; } }

		public string DisplayName { get { return IoC.Language.Text(CommonUITextModule.DisplayedIndicatorsId); } }

		public Guid TabId { get { return new Guid("44cf67bf-59f0-47b2-a1ca-9f624ce81457"); } }

		public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.IndicatorsId); } }

		public double TabOrderIndex { get { return 10; } }

		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			var RibToEdit = visualObject as IRib;
			if (RibToEdit == null)
				return false;

			return (!RibToEdit.HasInnerNodeSelected);
		}
		#endregion

		#region изменяющиеся

		private IEnumerable<IRib> SelectedRibs
		{
			get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
		}

		/// <summary>
		/// Snapshot taken by Initialize. Save writes to these ribs even if the scene selection has
		/// changed since then.
		/// </summary>
		private readonly List<IRib> _editedRibs = new List<IRib>();

		public bool PanelIsVisible { get; set; }

		#endregion

		public void RegisterEventHandlers()
		{

		}

		public void Initialize(IVisualObject visualObject)
		{
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);

			// With no ribs selected, the previous ItemsSource and snapshot contents are left as
			// they are.
			if (!_editedRibs.Any())
				return;

			var firstRib = _editedRibs.First();

			var cvs = new CollectionViewSource();
			var viewModels = new List<IndicatorVM>();
			cvs.Source = viewModels;

			// Sorting by GroupIndex and then OrderIndex sets the item order inside the grouped
			// view.
			foreach (var ribIndicator in IoC.Default.GetAll<IRibIndicator>().OrderBy(i => i.GroupIndex).ThenBy(i => i.OrderIndex))
			{
				var viewModel = new IndicatorVM(ribIndicator);
				// A box gets a definite value only when every rib agrees with the first one. For
				// example, if two of three ribs have the indicator, the box is null
				// (indeterminate).
				if (_editedRibs.All(r => r.HasIndicator(ribIndicator.Id) == firstRib.HasIndicator(ribIndicator.Id)))
					viewModel.IsChecked = firstRib.HasIndicator(ribIndicator.Id);
				else viewModel.IsChecked = null;

				viewModels.Add(viewModel);
			}

			// The grouping is added after the list is filled; the view groups on each
			// IndicatorVM's GroupName.
			cvs.View.GroupDescriptions.Add(new PropertyGroupDescription { PropertyName = "GroupName" });

			_icIndicators.ItemsSource = cvs.View;
		}

		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedRibs.Count; i++)
			{
				var rib = _editedRibs[i];
				// Indeterminate boxes are skipped, so for those indicators each rib keeps its own
				// value.
				_icIndicators.Items.Cast<IndicatorVM>().Where(indicatorVM => indicatorVM.IsChecked.HasValue).ToList().
					ForEach(indicatorVM => rib.SetHasIndicator(indicatorVM.Indicator.Id, indicatorVM.IsChecked.Value));
			}
			// Changes go straight onto the ribs, so no scene command is returned.
			return null;
		}

		public bool IsResizable {get { return false; }}

		#endregion
	}
}
