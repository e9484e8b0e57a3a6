/*
 * A properties panel section for borehole nodes that copies the values of the selected boreholes
 * into its controls and writes edits back. Initialize fills _editedNodes from the scene selection
 * and sets each control to the common value or to a marker meaning the values differ. Save walks
 * the same list and applies only the controls that do not hold that marker. Reads and writes go
 * through the BoreholeProperties extension methods, with pillar radius shown in millimetres but
 * stored in pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Borehole {
    /// <summary>
    ///     Interaction logic for BoreholeGeneralPropertiesSection.xaml
    /// </summary>
    internal partial class BoreholeGeneralPropertiesSection : UserControl, IVisualObjectPropertiesSection {
        /// <summary>
        /// Nodes captured by the last Initialize call; Save edits exactly these, so with no prior
        /// Initialize it changes nothing.
        /// </summary>
        private readonly List<INode> _editedNodes = new List<INode>();

        public BoreholeGeneralPropertiesSection() {
            this.InitializeComponent();
        }

        public Guid Id {
            get { return new Guid( "56c27797-925a-4c98-bb36-6a8cf17cbcdb" ); }
        }

        public double OrderIndex {
            get { return 1.0; }
        }

        public string DisplayName {
            get { return "Свойства скважины"; }
        }

        public Guid TabId {
            get { return new Guid( "409c242f-a256-4a23-875d-f8d742bfb552" ); }
        }

        public string TabDisplayName {
            get { return IoC.Language.Text( CommonUITextModule.CommonId ); }
        }

        public double TabOrderIndex {
            get { return 1.0; }
        }

        public System.Windows.FrameworkElement UI {
            get { return this; }
        }

        /// <summary>
        /// Only nodes whose ItemCode matches Borehole.CodeValue qualify; any other visual object
        /// returns false.
        /// </summary>
        public bool IsApplicable( IVisualObject visualObject ) {
            return visualObject is INode && ( ( INode )visualObject ).ItemCode == Borehole.CodeValue;
        }

        private IEnumerable<INode> SelectedNodes {
            get { return IoC.Scene.SelectedObjects.Where( IsApplicable ).OfType<INode>(); }
        }

        public void RegisterEventHandlers() {
        }

        /// <summary>
        /// The argument is not read, because the scene selection decides which nodes are edited.
        /// When no borehole is selected the list stays empty and the controls keep their previous
        /// contents.
        /// </summary>
        public void Initialize( IVisualObject visualObject ) {
            this._editedNodes.Clear();
            this._editedNodes.AddRange( this.SelectedNodes );

            if( !this._editedNodes.Any() ) return;

            INode firstNode = this._editedNodes.First();
            if( this._editedNodes.Count == 1 ) {
                this._cbShowPillar.IsChecked = firstNode.HasPillar();
                this._tbPillarRadius.SetSelectedValue( Conversions.FromPixelToMm( firstNode.PillarRadius() ) );
                this._cpColor.SelectedColor = firstNode.Foreground();
                this._tbText.Text = firstNode.Text();
            }
            else {
                //Check
                if( this._editedNodes.All( n => n.HasPillar() == firstNode.HasPillar() ) ) {
                    this._cbShowPillar.IsChecked = firstNode.HasPillar();
                }
                else {
                    this._cbShowPillar.IsChecked = null;
                }

                //PillarRadius
                if( this._editedNodes.All( n => Math.Abs( n.PillarRadius() - firstNode.PillarRadius() ) < 0.01 ) ) {
                    this._tbPillarRadius.SetSelectedValue( Conversions.FromPixelToMm( firstNode.PillarRadius() ) );
                }
                else {
                    this._tbPillarRadius.SetSelectedValue( null );
                }

                //Foreground
                if( this._editedNodes.All( n => n.Foreground() == firstNode.Foreground() ) ) {
                    this._cpColor.SelectedColor = firstNode.Foreground();
                }
                else {
                    this._cpColor.SelectedColor = System.Windows.Media.Colors.Transparent;
                }

                //Text
                if( this._editedNodes.All( n => n.Text() == firstNode.Text() ) ) {
                    this._tbText.Text = firstNode.Text();
                }
                else {
                    this._tbText.Text = "";
                }
            }
        }

        /// <summary>
        /// Changes go straight into each node's custom fields, and no command object is returned.
        /// </summary>
        public ISceneCommand Save() {
            for( int i = 0; i < _editedNodes.Count; i++ ) {
                INode node = _editedNodes[ i ];

                // A null (mixed) checkbox leaves every node's pillar flag as it was.
                if( _cbShowPillar.IsChecked != null ) {
                    node.HasPillar( _cbShowPillar.IsChecked == true );
                }

                //Pillar radius
                this._tbPillarRadius.ReadSelectedValueFromText();
                if( this._tbPillarRadius.SelectedValue != null && this._tbPillarRadius.SelectedValueIsValid() ) {
                    node.SetPillarRadius( Conversions.FromMmToPixel( this._tbPillarRadius.SelectedValue.Value ) );
                }

                //Foreground
                if( this._cpColor.SelectedColor != System.Windows.Media.Colors.Transparent ) {
                    node.SetForeground( this._cpColor.SelectedColor );
                }

                //Text
                if( !string.IsNullOrEmpty( this._tbText.Text ) ) {
                    node.SetText( this._tbText.Text );
                }
                else {
                    // Empty text clears the label only for a single node; with several it means
                    // the texts differed, so each node keeps its own.
                    if( this._editedNodes.Count == 1 ) {
                        node.SetText( "" );
                    }
                }
            }

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable {
            get { return false; }
        }
    }
}
