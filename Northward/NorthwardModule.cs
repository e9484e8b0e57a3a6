/*
 * Registers the north-direction marker with the host's container. Initialize binds its display
 * mode, its node template and two property-panel sections, while Load binds the text module that
 * supplies the panels' captions. Display and group names follow the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Northward.Scene.Display_Modes;
using Northward.Scene.Node_Templates;
using Northward.UI.Properties;

namespace Northward
{
    public class NorthwardModule : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("36013c31-eabf-46ac-b2cd-8cd0d59d0be7");

        public override Guid Id => IdValue;

        public override void Initialize()
        {
            Kernel.Bind<ISceneDisplayMode>()
                .To<DisplayNorthwardMode>();

            Kernel.Bind<INodeTemplate>()
                .To<VisualNorthward>();

            Kernel.Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new NorthwardProps());

            // This is a second, separate binding of the same section interface, each bound to its
            // own single instance, so both the scale panel and the letter panel are supplied.
            Kernel.Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new NorthwardLetter());
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "North direction" : "Направление на север";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.NodesId);

        public override string IsLicensedStr => "EAAAAGrOzfMiqdzKMlp35hxLgsGZCBPCZiLFWZg7px5AGmm1";

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<NorthwardPropsText>();
        }
    }
}
