/*
 * Registers the module with the host. Initialize binds the shell command that opens the
 * measurement panel, the options form, the panel itself and one shared properties-section
 * instance. The module is identified by the fixed IdValue and grouped under the localized
 * components heading.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    public class AirControlSensorsModule : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("5230b463-1ece-4120-b867-100a0ff821ba");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Initialize()
        {
            Kernel.Bind<IShellCommand>().To<OpenControlPanelCommand>();

            Kernel.Bind<IOptionsForm>().To<OptionsForm>();

            Kernel.Bind<IShellPanel>().To<MeasurementPanel>();

            // ToConstant makes every resolve of the section return this same object.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new AirSensorPropertiesSection());
        }

        public override string DisplayName
        {
            get { return "Мониторинг воздухораспределения"; }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr
        {
            get { return ""; }
        }

        public override void Load()
        {
        }
    }
}
