/*
 * Registers one shared escapeway properties section and ten optional airway item templates in the
 * kernel, and in Load adds the text module for the escapeway properties. The display name is a
 * fixed Russian string whatever the language. The group name comes from the common UI text module.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    public class OptionalRibItemsModule : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("ad0ca76a-78cf-4b54-be76-3902d3417f98");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Initialize()
        {
            // ToConstant binds this single EscapewayProps instance, so every request for the
            // section gets the same object.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new EscapewayProps());
            // Each line is a further binding of the same IRibItemTemplate service, so resolving
            // all of them yields one template per binding.
            Kernel.Bind<IRibItemTemplate>().To<КоперМеталлический>();
            Kernel.Bind<IRibItemTemplate>().To<КоперБашенный>();
            Kernel.Bind<IRibItemTemplate>().To<МестоУстановкиОгнетушителей>();
            Kernel.Bind<IRibItemTemplate>().To<ЗвуковаяАварийнаяСигнализация>();
            Kernel.Bind<IRibItemTemplate>().To<ВентиляторВспомогательногоПроветриванияОсевой>();
            Kernel.Bind<IRibItemTemplate>().To<FireDoor>();
            Kernel.Bind<IRibItemTemplate>().To<BlockEscapeway>();
            Kernel.Bind<IRibItemTemplate>().To<MineEscapeway>();
            Kernel.Bind<IRibItemTemplate>().To<Pump>();
            Kernel.Bind<IRibItemTemplate>().To<Fireplug>();
        }

        public override string DisplayName
        {
            get
            {
                return "Дополнительные объекты на выработках (РД 15-11-2007)";
            }
        }

        public override string GroupName
        {
            get { return Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr
        {
            get { return "EAAAAJ0qrogCoG6xBM8Vdk2xOzXAD+2xUI51cdmeDip2UvsM"; }
        }

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<EscapewayPropsText>();
        }
    }
}
