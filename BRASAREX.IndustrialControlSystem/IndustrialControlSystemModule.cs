/*
 * Registers the ventilation control module with the host's Ninject kernel. Initialize binds the
 * door property section, the command opening the modeling form, the ribbon group and the door
 * delete handler. Load binds the door property texts. The display and group names come from the
 * current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.IndustrialControlSystem
{
    public class IndustrialControlSystemModule : ModuleInfoBase
    {
        /// <summary>
        /// Идентификатор модуля "Система автоматического управления проветриванием".
        /// </summary>
        public readonly Guid IdValue = new Guid("93b329f7-6cdd-4760-9a96-2610bd4d8ea2");

        /// <summary>
        /// Идентификатор модуля "Система автоматического управления проветриванием".
        /// </summary>
        public override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Инициализировать модуль.
        /// </summary>
        public override void Initialize()
        {
            // ToConstant shares one DoorProps instance, and the ribbon group and delete handler
            // are singletons. The command is bound without a scope, so Ninject creates a new
            // instance on each resolution.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new DoorProps());
            Kernel.Bind<IShellCommand>().To<OpenIcsModelingFormCommand>();
            Kernel.Bind<IExtraUIElement>().To<IcsRibbonGroup>().InSingletonScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<VentDoorDeleteHandler>().InSingletonScope();
        }

        public override string DisplayName
        {
            get
            {
                // The name is chosen from the language flag rather than through the text module
                // used by GroupName.
                return IoC.LanguageIsEnglish ? "Industrial control system" : "Система автоматического управления проветриванием";
            }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr { get { return "EAAAAPijFVFDmY2PfcASyzVywlHdTTzN/kzgdjQEaVFMC73K"; } }

        /// <summary>
        /// Загрузить модуль.
        /// </summary>
        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<DoorPropsText>();
        }
    }
}
