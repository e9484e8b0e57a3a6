/*
 * Registers the positioning module with the host. Initialize binds a shell command, the sensor
 * panel and two scene display modes in the kernel. The module names itself in English or Russian,
 * and Load does nothing.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.MinerGeolocation.Scene.Display_Modes;
using BRASAREX.MinerGeolocation.Shell_Commands;
using BRASAREX.MinerGeolocation.UI.Panel;

namespace BRASAREX.MinerGeolocation
{
    public class MinerGeolocationModule : ModuleInfoBase
    {
        /// <summary>
        /// Fixed module identity, returned by Id.
        /// </summary>
        public readonly Guid IdValue = new Guid("ec078f46-cdb0-4683-ba5f-38b6fb7bcf4a");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Initialize()
        {
            Kernel.Bind<IShellCommand>().To<OpenSensorPanelCommand>();

            Kernel.Bind<IShellPanel>().To<SensorPanel>();

            // Both display modes are bound to the same interface, so each is registered as one
            // more implementation of it.
            Kernel.Bind<ISceneDisplayMode>().To<SensorDisplayMode>();
            Kernel.Bind<ISceneDisplayMode>().To<PositioningDisplayMode>();
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Miner positioning" : "Позиционирование персонала"; }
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
