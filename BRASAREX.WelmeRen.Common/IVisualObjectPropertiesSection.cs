using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Represents shell panel (in properties location) section for visual object property editing
    /// </summary>
    public interface IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Section ID
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Designates  order of display in "SelectionPropertiesPanel"
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Represents text telling what this sections is about. Usually displayed on a visual object property page near section header.<br />
        /// Note that this section text should be localized. For this purpose system use GUID.
        /// </summary>
        /// <example>
        /// [TextId("648a463f-8d06-4313-baa0-6983d2bc1b0d")] /// There is a GUID for application language resource system.
        /// public string DisplayName => Shell.Instance.UILanguageService.Text("648a463f-8d06-4313-baa0-6983d2bc1b0d"); 
        /// </example>
        string DisplayName { get; }

        /// <summary>
        /// Tabs in VisualObjectPropertiesSection determine visual object property subgropup content location.<br />
        /// TabId property in VisualObjectPropertiesSection allow to assign section to a specific tab.
        /// </summary>
        Guid TabId { get; }

        /// <summary>
        /// Identifier:<br />
        /// 
        /// 00000000-0000-0000-0000-000000000001 - Main panel (in properties location) tab section. Property "Main"<br />
        /// 00000000-0000-0000-0000-000000000002 - Main panel (in properties location) tab section. Property "Additions"<br />
        /// 00000000-0000-0000-0000-000000000003 - Main panel (in properties location) tab section. Property "Info"
        /// </summary>
        string TabDisplayName { get; }

        /// <summary>
        /// Designates tab "TabId" location in "SelectionPropertiesPanel".
        /// </summary>
        double TabOrderIndex { get; }

        /// <summary>
        /// Visual object property UI area, that this section is responsible for. Usually it is a table panel with controls.
        /// </summary>
        FrameworkElement UI { get; }

        /// <summary>
        /// Should return true if this section is appropriate for visual object property editing.<br />
        /// Returned value determines whether UI given in "UI" property will be displayed in properties location or not.
        /// </summary>
        bool IsApplicable(IVisualObject visualObject);

        /// <summary>
        /// Allows to register additional event handlers in section UI for sections panel.<br />
        /// Even if you don't want to register additional event handles, empty method body should be created.
        /// </summary>
        void RegisterEventHandlers();

        /// <summary>
        /// Intended to fill UI content before editing section will be displayed.
        /// </summary>
        /// <param name="visualObject"></param>
        void Initialize(IVisualObject visualObject);

        /// <summary>
        /// Intended to save visual object properties changes.<br />
        /// Returns scene command that was successfully executed and registered in scene.<br />
        /// Returns NULL if no command was registered in scene.
        /// </summary>
        ISceneCommand Save();
        /// <summary>
        /// Controls whether the section is shown.
        /// </summary>
        bool PanelIsVisible { get; set; }
        /// <summary>
        /// Tells whether the section UI can be resized.
        /// </summary>
        bool IsResizable { get;}
    }
}
