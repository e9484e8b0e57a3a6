/*
 * Opens the positioning journal: it makes the shell's panel container visible, switches it to the
 * sensor panel by that panel's id and then calls the base Execute. A fixed GUID identifies the
 * command, its category text comes from the common UI text module, and it cannot be auto-repeated.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.MinerGeolocation.UI.Panel;

namespace BRASAREX.MinerGeolocation.Shell_Commands
{
    class OpenSensorPanelCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("242a8463-2573-4334-9ab2-2d8bd4002f1e");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return "Открытие панели с журналом позиционирования"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.ViewId); }
        }

        public override void Execute(object args)
        {
            IShell shell = IoC.Shell;
            shell.PanelContainerIsVisible = true;
            shell.PanelContainer.SetCurrentPanel(SensorPanel.IdValue);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
