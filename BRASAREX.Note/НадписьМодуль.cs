/*
 * Registers the note feature's services in the Ninject kernel. `Initialize` binds the node
 * template, display mode, options form, property sections and movement handler. `Load` registers
 * the text modules that supply UI labels.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject.Modules;
using BRASAREX.Note.UI.Position_Coordinates;

namespace BRASAREX.Note
{
    public class НадписьМодуль : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("fd6ccf73-0893-4ad7-ba8c-8def497e20d5");
        public override Guid Id { get { return IdValue; } }

        public override void Initialize()
        {
            Kernel.Bind<INodeTemplate>().To<Note>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayNoteMode>();

            Kernel.Bind<IOptionsForm>().To<NoteOptionsForm>();
            // `ToConstant` creates one instance here and returns it on every resolution. Two
            // bindings on this interface let both sections be resolved together as a set.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new NoteCoordinatesView());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new NoteTextProps());

            Kernel.Bind<IVisualObjectMovementHandler>().ToConstant(new NoteMaxLengthPointMovementHandler());
        }

        public override string DisplayName
        { 
            // The plugin name follows the current UI language, while the group name comes from a
            // shared text id.
            get { return IoC.LanguageIsEnglish ? "Notes" : "Надписи"; }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.NodesId); }
        }

        public override string IsLicensedStr
        {
            get { return "EAAAAGpCnezJsd3BhzWM04cuTHq5+IAtsbO44mtjUdwCAe6q"; }
        }

        public override void Load()
        {
            //  тексты, не привязанные к объекту.
            Kernel.Bind<IUITextModule>().To<NoteTextPropsText>();
            // Without this binding, the label ids used by the coordinates view would have no
            // provider.
            Kernel.Bind<IUITextModule>().To<NoteCoordinatesText>();
        }
    }
}
