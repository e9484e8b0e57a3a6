/*
 * A WPF property-panel section that shows and edits calculated air values for every rib end node
 * in the scene selection: corrected pressure, calculated pressure, stability temperature and
 * airflow balance. Initialize rebuilds the edited-node list from the selection and fills the text
 * boxes through UIControlHelpers. Save writes the boxes back to each node and re-renders its
 * adjacent ribs. Shell events tie the panel to the calculation: pending edits are saved before an
 * airflow or deviation calculation starts, and the boxes are refilled with the new results when it
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal partial class RibEndNodeAirProps : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Snapshot of the selection taken in Initialize; Save and the shell-event handler both
		/// work from it, so nothing is saved or refreshed until it has been filled.
		/// </summary>
		readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

		public RibEndNodeAirProps()
		{
			InitializeComponent();
		}

		public void RegisterEventHandlers()
		{
			// Each branch is skipped while no node is being edited, so events that arrive before
			// the first Initialize do nothing.
			IoC.Shell.OnShellEvent += ( o, e ) =>
			                          {
				                          if( e.EventId == FanProps.AirflowCalculationStartedEventId &&
				                              _editedNodes.Count > 0 )
					                          Save();

				                          if( e.EventId == FanProps.AirflowCalculationCompletedEventId &&
				                              _editedNodes.Count > 0 )
					                          Initialize( _editedNodes.First() );

				                          if( e.EventId == FanProps.DeviationCalculationStartedEventId &&
				                              _editedNodes.Count > 0 )
					                          Save();


				                          if( e.EventId == FanProps.DeviationCalculationCompletedEventId &&
				                              _editedNodes.Count > 0 )
					                          Initialize( _editedNodes.First() );
			                          };
		}

		public Guid Id
		{
			get
			{
				return new Guid( "96dacaab-39eb-4a11-abf6-6af2fc0cab50" );
			}
		}

		public double OrderIndex
		{
			get
			{
				return 2;
			}
		}

		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Ventilation Survey" : "Воздушная съемка";
			}
		}

		/// <summary>
		/// This is the same tab id as RibEndNodeCommonProps, so both sections share one tab, with
		/// OrderIndex 1 and 2 ordering them.
		/// </summary>
		public Guid TabId
		{
			get
			{
				return new Guid( "fdc78b71-4dff-4efe-8e62-9a0b38c93e7f" );
			}
		}

		public string TabDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Parameters" : "Параметры";
			}
		}

		public double TabOrderIndex
		{
			get
			{
				return 3;
			}
		}

		public System.Windows.FrameworkElement UI
		{
			get
			{
				return this;
			}
		}

		public bool IsApplicable( IVisualObject visualObject )
		{
			// Also serves as the Where filter in SelectedRibEndNodes.
			return ( visualObject as IRibEndNode ) != null;
		}

		private IEnumerable<IRibEndNode> SelectedRibEndNodes
		{
			get
			{
				return
					IoC.Scene.SelectedObjects.Where( IsApplicable ).OfType<IRibEndNode>();
			}
		}

		public void Initialize( IVisualObject visualObject )
		{
			if( visualObject == null )
				throw new ArgumentNullException( "visualObject" );

			_editedNodes.Clear();
			// The edited set comes from the current scene selection, which may hold several nodes,
			// not from the visualObject argument.
			_editedNodes.AddRange( SelectedRibEndNodes );

			if( !_editedNodes.Any() )
				return;

			// Each box receives the quantity id, every edited node and a per-node getter; the last
			// argument is 0.01 for each box in this section.
			UIControlHelpers.Configure( _tbReducedPressure, AirPressureQuantity.IdValue, _editedNodes.Cast<IVisualObject>(),
			                            node => RibEndNodeProperties.AirP( (IRibEndNode)node ), 0.01 );
			UIControlHelpers.Configure( _tbCalculatedPressure, AirPressureQuantity.IdValue, _editedNodes.Cast<IVisualObject>(),
			                            node => RibEndNodeProperties.CalculatedAirP( (IRibEndNode)node ), 0.01 );
			UIControlHelpers.Configure( _tbTBalance, AirTemperatureQuantity.IdValue, _editedNodes.Cast<IVisualObject>(),
			                            node => RibEndNodeProperties.GetAirflowStabilityCalculatedTemperature( (IRibEndNode)node ), 0.01 );

			DisplayQBalance();
		}

		void DisplayQBalance()
		{
			// Only reached from Initialize after the list is known to be non-empty, so First()
			// does not throw here.
			if( _editedNodes.First() == null )
				return;
			
			// The airflow balance is display-only: Save never reads _tbQBalance back.
			UIControlHelpers.Configure( _tbQBalance, AirQQuantity.IdValue, _editedNodes.Cast<IVisualObject>(),
			                            node => RibEndNodeProperties.CalculateQBalance( (IRibEndNode)node ), 0.01 );
		}

		public ISceneCommand Save()
		{
			// While the panel is hidden, the box contents are not written to any node.
			if( !PanelIsVisible )
				return null;

			for( int i = 0; i < _editedNodes.Count; ++i )
			{
				IRibEndNode node = _editedNodes[i];

				// ReadValue is called once per node with a setter that closes over that node, so
				// the same box value is written to every selected node.
				UIControlHelpers.ReadValue( _tbReducedPressure, AirPressureQuantity.IdValue, false, 
				                            pressure => RibEndNodeProperties.SetAirP( node, pressure.Value ) );
				UIControlHelpers.ReadValue( _tbCalculatedPressure, AirPressureQuantity.IdValue, false, 
				                            pressure => RibEndNodeProperties.SetCalculatedAirP( node, pressure.Value ) );
				UIControlHelpers.ReadValue( _tbTBalance, AirTemperatureQuantity.IdValue, false,
				                            temperature => RibEndNodeProperties.SetAirflowStabilityCalculatedTemperature( node, temperature.Value ) );

				// Each adjacent rib is re-rendered with Render(false) after the node's values are
				// written.
				foreach( IRib rib in node.AdjacentRibs )
				{
					rib.Render( false );
				}
			}
			// Both paths return null; no ISceneCommand is built.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get
			{
				return false;
			}
		}
	}
}
