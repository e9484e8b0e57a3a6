/*
 * Registers the legend feature with the host. Initialize binds its display mode, node template and
 * properties section in the kernel, and Load binds its label provider. The remaining properties
 * give the id, the localized names and the licence string the host reads.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{

    public class ЛегендаМодуль : ModuleInfoBase
    {

        #region Unique identifier

        public readonly Guid IdValue = new Guid("88b1308f-4e60-4e4d-bcd5-94bc67987897");

        public override Guid Id { get { return IdValue; } }

        #endregion Unique identifier

        public override void Initialize()
        {

            Kernel.Bind<ISceneDisplayMode>().To<DisplayLegendMode>();

            Kernel.Bind<INodeTemplate>().To<Legend>();

            // ToConstant hands out this one section instance on every resolution.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new LegendTitlePropertiesSection());

        }

        public override string DisplayName
        {
            // Read on each access, so the name follows the current UI language; any non-English
            // language gets the Russian name.
            get { return IoC.LanguageIsEnglish ? "Legend" : "Список условных обозначений"; }
        }

        public override string GroupName
        {
            // The group name is looked up through the shared text service under
            // CommonUITextModule.NodesId.
            get { return IoC.Language.Text(CommonUITextModule.NodesId); }
        }

        public override string IsLicensedStr
        {
            get
            {
                return
                    "EAAAAFOTy5KqxdKaqM3kpLXE0Qdtiwdl6PUEM4Pz0IJeDgvQ";
            }
        }

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<LegendPropertiesSectionText>();
        }

    }

}
