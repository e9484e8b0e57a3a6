/*
 * A property-section control that edits a mine section's display name and color. The hosting form
 * calls Initialize, which stores the section, copies its name and color into the text box and
 * color picker, and optionally focuses the name box. Save later writes both values back, so
 * Initialize must run first. The tab id, order indexes and display names let the form decide which
 * tab holds this control and where it sits among other sections.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

#pragma warning disable 109

namespace BRASAREX
{
    #region MineSectionGeneralProps

    internal partial class MineSectionGeneralProps : UserControl, IMineSectionPropertiesSection
    {
        #region TadId

        /// <summary>
        /// A new Guid is built from the same literal on each get, so the value never changes;
        /// sections that return equal TadId values end up grouped on one tab.
        /// </summary>
        public Guid TadId
        {
            get { return new Guid ("86bf0fe8-bbbe-4591-a433-df9e031cfee2"); }
        }

        #endregion

        #region TabOrderIndex

        public double TabOrderIndex
        {
            get { return 1; }
        }

        #endregion

        #region TabDisplayName

        public string TabDisplayName
        {
            #region get

            // The tab header comes from the language service by text id, while the group box
            // header below picks its text directly from IoC.LanguageIsEnglish.
            get { return IoC.Language.Text (CommonUITextModule.CommonId); }

            #endregion
        }

        #endregion

        #region MineSectionGeneralProps ()

        public MineSectionGeneralProps ()
        {
            InitializeComponent();
        }

        #endregion

        #region IMineSectionPropertiesSection

        #region OrderIndex

        public double OrderIndex
        {
            #region get

            get { return 1; }

            #endregion
        }

        #endregion

        #region DisplayName

        public string DisplayName
        {
            #region get

            get { return IoC.LanguageIsEnglish ? "Common" : "Общее"; }
            #endregion
        }

        #endregion

        #region UI

        public FrameworkElement UI
        {
            #region get

            get { return this; }

            #endregion
        }

        #endregion

        #region MineSection

        public MineSection MineSection { get; private set; }

        #endregion

        #region Initialize

        public void Initialize (MineSection mineSection, Window ownerWindow, bool focus)
        {
            MineSection = mineSection;

            _tbDisplayName.Text = mineSection.DisplayName;
            _cpColor.SelectedColor = mineSection.Color;

            // The form passes true only for the first section in a panel, so only that section
            // takes keyboard focus.
            if (focus)
                _tbDisplayName.Focus();
        }

        #endregion

        #region Save

        public void Save()
        {
            // Trimming drops leading and trailing spaces; a name made only of spaces is stored as
            // an empty string.
            MineSection.DisplayName = _tbDisplayName.Text.Trim();
            MineSection.Color = _cpColor.SelectedColor;
        }

        #endregion

        #endregion
    }

    #endregion
}
