/*
 * A WPF property-panel section for the rib end nodes in the scene selection that edits the
 * atmosphere-connection flag, the per-node air temperature and one global atmosphere temperature.
 * Initialize rebuilds the edited list from the selection, sets a three-state checkbox and fills
 * the text boxes. Save writes the values back to every edited node and re-renders their adjacent
 * ribs. The atmosphere temperature box and its label are shown only while the checkbox is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal partial class RibEndNodeCommonProps : IVisualObjectPropertiesSection
	{
		readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

		public RibEndNodeCommonProps()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Empty: unlike the air-survey section, this one does not react to calculation events.
		/// </summary>
		public void RegisterEventHandlers()
		{
		}

		public Guid Id
		{
			get
			{
				return new Guid( "ae9f9691-37bf-4efa-93af-678b7142f22a" );
			}
		}

		public double OrderIndex
		{
			get
			{
				return 1;
			}
		}

		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Ventilation" : "Вентиляция";
			}
		}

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
				return 1;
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
			_editedNodes.AddRange( SelectedRibEndNodes );

			if( !_editedNodes.Any() )
				return;

			IRibEndNode firstNode = _editedNodes.First();
			// A mixed selection sets the checkbox to indeterminate; for example, two nodes with
			// HasAtmosphere true and false give null.
			if( _editedNodes.All( n => ( n.HasAtmosphere == firstNode.HasAtmosphere ) ) )
			{
				_cbHasAtmosphereConnection.IsChecked = firstNode.HasAtmosphere;
			}
			else
			{
				_cbHasAtmosphereConnection.IsChecked = null;
			}

			UIControlHelpers.Configure( _tbAirTemperature, AirTemperatureQuantity.IdValue, _editedNodes.Cast<IVisualObject>(),
			                            node => RibEndNodeProperties.AirT( (IRibEndNode)node ), 0.1 );
			// The atmosphere temperature is one shared setting from
			// AirflowCalculationProperties.Default, not a per-node value.
			UIControlHelpers.Configure( _tbAtmosphereTemperature, AirTemperatureQuantity.IdValue,
			                            AirflowCalculationProperties.Default.AtmosphereTemperature );

			// The checkbox handler is called directly with null arguments, which it does not use,
			// so visibility matches the value just set.
			OnHasAtmosphereConnectionChanged( null, null );
		}

		public ISceneCommand Save()
		{
			if( !PanelIsVisible )
				return null;

			// Written once before the loop, even when the checkbox is unchecked and the box is
			// hidden.
			UIControlHelpers.ReadValue( _tbAtmosphereTemperature, AirTemperatureQuantity.IdValue, false,
			                            temperature => AirflowCalculationProperties.Default.AtmosphereTemperature = temperature.Value );

			foreach( IRibEndNode node in _editedNodes )
			{
				// An indeterminate checkbox leaves each node's flag unchanged; only true or false
				// overwrites it.
				if( _cbHasAtmosphereConnection.IsChecked != null )
					node.HasAtmosphere = _cbHasAtmosphereConnection.IsChecked == true;
				UIControlHelpers.ReadValue( _tbAirTemperature, AirTemperatureQuantity.IdValue, false, 
				                            temperature => RibEndNodeProperties.SetAirT( node, temperature.Value ) );

				foreach( IRib rib in node.AdjacentRibs )
				{
					rib.Render( false );
				}
			}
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

		/// <summary>
		/// A null IsChecked from a mixed selection hides the fields, just as false does.
		/// </summary>
		void OnHasAtmosphereConnectionChanged( object sender, RoutedEventArgs e )
		{
			if( _cbHasAtmosphereConnection.IsChecked == true )
			{
				_tbAtmosphereTemperature.Visibility = Visibility.Visible;
				_tAtmosphereTemperature.Visibility = Visibility.Visible;
			}
			else
			{
				_tbAtmosphereTemperature.Visibility = Visibility.Collapsed;
				_tAtmosphereTemperature.Visibility = Visibility.Collapsed;
			}
		}
	}
}
