/*
 * Properties-panel section for rib items whose template is a RescueRouteDirection, letting the
 * user assign one rescue party to all of them. Initialize takes a snapshot of the scene selection
 * and shows the shared party name when every item has the same id, otherwise an empty field. The
 * SelectRescueParty handler replaces the pending id through a dialog, and Save writes that id back
 * to the snapshot. Initialize must run before Save, since Save acts only on the list Initialize
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for RescueRouteDirectionPropertiesSection.xaml
    /// </summary>
    public partial class RescueRouteDirectionPropertiesSection : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Pending party id shared by Initialize, the dialog handler and Save; null means no single
        /// party is chosen.
        /// </summary>
        private string _rescuePartyId;

        /// <summary>
        /// Items captured by Initialize; Save writes to these, not to whatever is selected at save
        /// time.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

        public RescueRouteDirectionPropertiesSection( )
        {
            InitializeComponent();
        }

        public double OrderIndex => 0d;

        public Guid Id => Guid.Parse( "4d62db2d-c4dd-4b1a-886e-595cbdc7c47c" );

        public string DisplayName => IoC.LanguageIsEnglish ? "Rescue Party" : "Отряд спасателей";

        public Guid TabId => Guid.Parse( "625d4b52-9cad-457a-8d07-2078c2ba4645" );

        public string TabDisplayName => IoC.Language.Text( CommonUITextModule.CommonId );

        public double TabOrderIndex => 1f;

        public FrameworkElement UI => this;

        public bool IsApplicable( IVisualObject visualObject ) => visualObject is IRibItem item && item.Template is RescueRouteDirection;

        public IEnumerable<IRibItem> SelectedRibItems => IoC.Scene.SelectedObjects.OfType<IRibItem>();

        public void RegisterEventHandlers( ) {}


        public void Initialize( IVisualObject visualObject )
        {
            this._editedRibItems.Clear();
            // The visualObject argument is not used here; the list comes from the whole scene
            // selection, filtered by template.
            this._editedRibItems.AddRange( this.SelectedRibItems.Where( i => i.Template is RescueRouteDirection ) );

            // Check for nothing to init at all
            if( !this._editedRibItems.Any( ) )
                return;

            var firstItem = this._editedRibItems.First( );
            // Ids are compared with string equality, so items that all have a null id also count
            // as matching.
            if( this._editedRibItems.All( i => RibItemProperties.RescuePartyId( i ) == RibItemProperties.RescuePartyId( firstItem ) ) )
            {
                // All selected items belong to one configuration - just take it.
                // First get metadata
                this._rescuePartyId = RibItemProperties.RescuePartyId( firstItem );
                if( this._rescuePartyId != null )
                {
                    var rescueParty = RescuePartyService.Default.RescueParty( this._rescuePartyId );
                    // If the id is not found, the text box keeps whatever text it already had.
                    if( rescueParty != null )
                        this._tbRescuePartyName.Text = rescueParty.DisplayName;
                }
                else
                    this._tbRescuePartyName.Text = "";
            }
            else
            {
                // Not all selected items are configured with the same parameters
                // If so show all items as not configured by default and change config when user select new configuration
                this._rescuePartyId = null;
                this._tbRescuePartyName.Text = "";
            }
        }

        public ISceneCommand Save( )
        {
            foreach( var editedRibItem in this._editedRibItems )
            {
                // With several items and no pending id nothing is written, so each item keeps its
                // own party; for example, three items with mixed parties leave Initialize with a
                // null id and Save changes none of them. Only a single item is cleared.
                if( !string.IsNullOrEmpty( this._rescuePartyId ) )
                    RibItemProperties.SetRescuePartyId( editedRibItem, this._rescuePartyId );
                else
                {
                    if( this._editedRibItems.Count == 1 )
                        RibItemProperties.SetRescuePartyId( editedRibItem, null );
                }
            }
            // Changes are written to the items directly, so no scene command is returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        private void SelectRescueParty( object sender, RoutedEventArgs e )
        {
            var form = new RescuePartyForm( false, false, false ) { Owner = IoC.Shell.OwnerForDialogs };
            var result = form.ShowDialog();
            if( result == true && form.RescueParty != null )
            {
                var t = form.RescueParty;
                this._rescuePartyId = t.Id;
                this._tbRescuePartyName.Text = t.DisplayName;
            }
            else
            {
                // Cancelling the dialog also clears the pending id, so a later Save on a single
                // item removes its party.
                this._rescuePartyId = null;
                this._tbRescuePartyName.Text = "";
            }
        }
    }
}
