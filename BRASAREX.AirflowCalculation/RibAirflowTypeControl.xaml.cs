/*
 * Shows and edits, in the object properties panel, whether the selected ribs use the ToFresh or
 * the ToUsed airflow conversion. Initialize copies the scene's selected ribs into _editedRibs and
 * sets the combo box from their shared conversion. Save later writes the combo box choice back to
 * those ribs, so it depends on Initialize having run first, and it does nothing while the panel is
 * hidden. When at least one rib actually switches type, Save runs SetAirflowTypesTask and
 * refreshes the scene.
 */
namespace BRASAREX.AirflowCalculation
{
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;

    internal partial class RibAirflowTypeProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Holds the ribs captured by the last Initialize. Save writes to exactly these ribs, even
        /// if the scene selection has changed since.
        /// </summary>
        private readonly List<IRib> _editedRibs = new List<IRib>();

        public RibAirflowTypeProps()
        {
            this.InitializeComponent();
        }

        public Guid Id
        {
            get
            {
                // Parsed from the same constant on every read, so the section identifier stays
                // fixed.
                return new Guid("3d437f67-3ac3-484c-b7ee-9ec3c7008ab1");
            }
        }

        public double OrderIndex
        {
            get
            {
                return 1.5;
            }
        }

        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Воздушная струя";
                }
                return "Airflow";
            }
        }

        public Guid TabId
        {
            get
            {
                return new Guid("dda4e39b-ecc0-4a1c-b3c5-8d863e0eb613");
            }
        }

        public string TabDisplayName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.VentilationId);
            }
        }

        public double TabOrderIndex
        {
            get
            {
                return 2.0;
            }
        }

        public System.Windows.FrameworkElement UI
        {
            get
            {
                return this;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            IRib rib = visualObject as IRib;
            // Visual objects that are not ribs, and ribs that report an inner node as selected,
            // both give false.
            return ((rib != null) && !rib.HasInnerNodeSelected);
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get
            {
                // Read from the scene on each access rather than cached.
                return IoC.Scene.SelectedObjects.Where(o => (o is IRib)).OfType<IRib>();
            }
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // Clearing first keeps ribs from an earlier selection out of the next Save. The
            // visualObject argument is not used; the ribs come from the scene selection.
            this._editedRibs.Clear();
            this._editedRibs.AddRange(this.SelectedRibs);
            if (this._editedRibs.Any<IRib>())
            {
                IRib firstRib = this._editedRibs.First<IRib>();
                // A type is shown only if every rib shares the first rib's conversion. For
                // example, three ToFresh ribs give index 0, while one ToFresh and one ToUsed rib
                // give -1.
                if (this._editedRibs.All<IRib>(r => (RibProperties.AirflowConversion(r) == RibProperties.AirflowConversion(firstRib))))
                {
                    // Index 0 means ToFresh and index 1 means ToUsed, the same mapping Save uses.
                    // Any other shared value leaves the index unchanged.
                    switch (RibProperties.AirflowConversion(firstRib))
                    {
                        case AirflowConversions.ToFresh:
                            this._cbConversionType.SelectedIndex = 0;
                            break;

                        case AirflowConversions.ToUsed:
                            this._cbConversionType.SelectedIndex = 1;
                            break;
                    }
                }
                else
                {
                    this._cbConversionType.SelectedIndex = -1;
                }
            }
        }

        public ISceneCommand Save()
        {
            if (!this.PanelIsVisible)
            {
                return null;
            }
            // flag becomes true only when some rib actually moves between ToUsed and ToFresh.
            // Writing the value a rib already has does not set it.
            bool flag = false;
            for (int i = 0; i < this._editedRibs.Count; i++)
            {
                IRib r = this._editedRibs[i];
                // Index -1, the mixed state, writes nothing, so each rib keeps its own type.
                if (this._cbConversionType.SelectedIndex >= 0)
                {
                    switch (this._cbConversionType.SelectedIndex)
                    {
                        case 0:
                            flag |= RibProperties.AirflowConversion(r) == AirflowConversions.ToUsed;
                            RibProperties.SetAirflowConversion(r, AirflowConversions.ToFresh);
                            break;

                        case 1:
                            flag |= RibProperties.AirflowConversion(r) == AirflowConversions.ToFresh;
                            RibProperties.SetAirflowConversion(r, AirflowConversions.ToUsed);
                            break;
                    }
                }
            }
            if (flag)
            {
                // Runs once, after all the ribs are written.
                new SetAirflowTypesTask().Run();
                IoC.Scene.Refresh();
            }
            // Always null, because the changes were written straight to the ribs.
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
