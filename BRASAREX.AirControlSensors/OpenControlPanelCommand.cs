/*
 * Shell command that makes the panel container visible and switches it to the measurement panel,
 * found by MeasurementPanel.IdValue, then runs the base command behaviour. It cannot be
 * auto-repeated and is listed under the localized view category.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    internal class OpenControlPanelCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("781e0a82-b1b6-4b30-a918-291034a18213");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return "Открытие панели с замерами расходов воздуха"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.ViewId); }
        }

        public override void Execute(object args)
        {
            var shell = IoC.Shell;

            shell.PanelContainerIsVisible = true;
            // The panel is selected by the same IdValue that MeasurementPanel exposes, so both
            // must stay in step.
            shell.PanelContainer.SetCurrentPanel(MeasurementPanel.IdValue);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
