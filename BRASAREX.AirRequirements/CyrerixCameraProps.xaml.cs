/*
 * A WPF properties section that edits camera components, shown only for rib items whose component
 * type is Camera while the active air method is CyrerixMethod. One of the two public Initialize
 * overloads fills the shared _editedItems list, from either the scene selection or a single
 * component. The private Initialize then builds a CyrerixCameraPropsVM over that list and sets it
 * as the DataContext. Save asks each text box to read its value from its text and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Interaction logic for CyrerixCameraProps.xaml
	/// </summary>
	internal partial class CyrerixCameraProps: UserControl, IAirComponentPropsSection
	{
		/// <summary>
		/// Returned by Id; IsApplicable checks this value against the active method's suppressed
		/// section ids.
		/// </summary>
		public static readonly Guid IdValue = new Guid( "b84b00e4-b4f9-49e9-be3e-21ba203f613e" );

		/// <summary>
		/// Components being edited. Each public Initialize overload clears and refills this list
		/// before the view model is built.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public CyrerixCameraProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection Members

		public Guid Id => IdValue;

		public double OrderIndex => -1;

		public string DisplayName
		{
			get
			{
				// The language is read on every get, so the caption follows the current UI
				// language rather than the one active at construction.
				if( IoC.LanguageIsEnglish )
					return "Service Camera";
				else
					return "Технологическая камера";
			}
		}

		/// <summary>
		/// A new Guid is parsed on each get. Guid equality compares values, so callers comparing
		/// tab ids still match.
		/// </summary>
		public Guid TabId => new Guid( "625d4b52-9cad-457a-8d07-2078c2ba4645" );

		public string TabDisplayName => IoC.Language.Text( CommonUITextModule.CommonId );

		public double TabOrderIndex => 1;

		public FrameworkElement UI => this;

		public bool IsApplicable( IVisualObject visualObject )
		{
			// The suppression check runs first, so a suppressed section stays hidden even for a
			// matching camera item.
			if( AirService.Default.Method().SupressedPropsSectionIds.Contains( this.Id ) )
			{
				return false;
			}

			if( !( visualObject is IRibItem ) )
			{
				return false;
			}

			// Wraps the rib item so that the component overload decides by type id and method id.
			return IsApplicable( new RibItemComponent( (IRibItem)visualObject ) );
		}

		#endregion
		#region IAirComponentPropsSection Members

		public bool IsApplicable( IAirComponent component )
		{
			if( component == null )
			{
				throw new ArgumentNullException( nameof( component ) );
			}

			// Both conditions must hold: a camera under another method, or another component type
			// under this method, is rejected.
			return ( component.TypeId == Camera.IdValue ) && ( AirService.Default.MethodId == CyrerixMethod.IdValue );
		}

		public IEnumerable<RibItemComponent> SelectedComponents
		{
			get
			{
				// Filters the scene selection through the visual-object overload, so suppression,
				// rib type and camera checks all apply. The query is lazy and is re-run on each
				// enumeration.
				return from i in
					   ( from i in IoC.Scene.SelectedObjects where IsApplicable( i ) select i )
					   .OfType<IRibItem>()
					   select new RibItemComponent( i );
			}
		}

		public bool PanelIsVisible
		{
			get;
			set;
		}

		public bool IsResizable => false;

		public void RegisterEventHandlers()
		{
		}

		#endregion

		#region IAirComponentPropsSection Members

		public void Initialize( IVisualObject visualObject )
		{
			if( visualObject == null )
			{
				throw new ArgumentNullException( nameof( visualObject ) );
			}

			// The argument is only null-checked. The items come from the whole current selection,
			// so several applicable cameras are edited together.
			_editedItems.Clear();
			_editedItems.AddRange( SelectedComponents );
			Initialize();
		}

		public void Initialize( IAirComponent component, Window ownerWindow )
		{
			if( component == null )
			{
				throw new ArgumentNullException( nameof( component ) );
			}

			_editedItems.Clear();
			// A single component replaces whatever the list held before.
			_editedItems.Add( component );
			Initialize();
		}

		private void Initialize()
		{
			// With no items, DataContext keeps its previous value.
			if( !_editedItems.Any() )
			{
				return;
			}

			DataContext = new CyrerixCameraPropsVM( _editedItems );
		}

		public ISceneCommand Save()
		{
			// save edits
			_tbPeopleCount.ReadSelectedValueFromText();
			// Each field reads its typed text in turn before Save returns.
			_tbRibCrossArea.ReadSelectedValueFromText();
			_tbRibVolume.ReadSelectedValueFromText();
			_tbElectrodeConsumption.ReadSelectedValueFromText();
			_tbElectricWeldingPostCount.ReadSelectedValueFromText();
			_tbAcetyleneConsumption.ReadSelectedValueFromText();
			_tbKeroseneConsumption.ReadSelectedValueFromText();
			_tbGasWeldingPostCount.ReadSelectedValueFromText();
			_tbExhaustHoodCount.ReadSelectedValueFromText();
			_tbExhaustHoodArea.ReadSelectedValueFromText();
			_tbGrindingMachineCount.ReadSelectedValueFromText();
			_tbAbrasiveWheelDiameter.ReadSelectedValueFromText();
			// The return value is null, so callers get no scene command from this section.
			return null;
		}
		#endregion
	}
}
