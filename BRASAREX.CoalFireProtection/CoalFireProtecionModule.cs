/*
 * Describes the fire-protection module to the host. It has a fixed Guid identity, a display name
 * chosen by the current language, a group name taken from a shared text id, and a licence string.
 * Initialize registers sixteen map-symbol template classes under IRibItemTemplate. Load registers
 * CoalFireProtectionText, whose ids the templates use for their category names.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    public class CoalFireProtecionModule : ModuleInfoBase
    {
        /// <summary>
        /// Every instance carries the same Guid literal, and Id returns it, so the module's
        /// identity is the same on every run.
        /// </summary>
        public readonly Guid IdValue = new Guid("4e354b05-2830-484a-9e9d-dc17f1b871b4");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Initialize()
        {
            // Each line binds IRibItemTemplate to another class, so this one service ends up with
            // sixteen implementations.
            Kernel.Bind<IRibItemTemplate>().To<ОгнетушительПереносной>();
            Kernel.Bind<IRibItemTemplate>().To<ОгнетушительПередвижной>();
            Kernel.Bind<IRibItemTemplate>().To<РукавПожарный>();
            Kernel.Bind<IRibItemTemplate>().To<РукавПожарныйСкатка>();
            Kernel.Bind<IRibItemTemplate>().To<ВодянаяЗавеса>();
            Kernel.Bind<IRibItemTemplate>().To<УстановкаПожаротушения1>();
            Kernel.Bind<IRibItemTemplate>().To<УстановкаПожаротушения2>();
            Kernel.Bind<IRibItemTemplate>().To<УстановкаПожаротушения3>();
            Kernel.Bind<IRibItemTemplate>().To<УстановкаПожаротушения4>();
            Kernel.Bind<IRibItemTemplate>().To<СтволПожарныйРучной>();
            Kernel.Bind<IRibItemTemplate>().To<СтволПожарныйРаспылитель>();
            Kernel.Bind<IRibItemTemplate>().To<СтволПожарныйПенный>();
            Kernel.Bind<IRibItemTemplate>().To<СтволПожарныйПереносной>();
            Kernel.Bind<IRibItemTemplate>().To<СтволПожарныйСтационарный>();
            Kernel.Bind<IRibItemTemplate>().To<ВодянойРаспылитель>();
            Kernel.Bind<IRibItemTemplate>().To<ПожарнаяПика>();
        }

        public override string DisplayName
        {
            // Only two languages are told apart here: any language other than English gets the
            // Russian title.
            get { return IoC.LanguageIsEnglish ? "Fire protection (coal mines)" : "Противопожарная защита угольных шахт (РД 05-365-00)"; }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr
        {
            get { return "EAAAAH06KhwvI9SH2d6ZWXMrXRtOb/ZOy4W3ahrEC4V4WSli"; }
        }

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<CoalFireProtectionText>();
        }
    }
}
