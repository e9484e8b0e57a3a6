/*
 * A shell command that runs TransferMeasurementsCommand and registers the executed command. It
 * then shows a notification in the current UI language and finally defers to the base command's
 * Execute.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{    
    class TransferMeasurementsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("d02969b0-15ea-486c-998f-2a9f045e0290");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override String DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Transfer station measurements to airway end nodes" : "Перенос замеров со станций в узлы выработок"; }
        }

        public override String CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        public override void Execute(object args)
        {
            // Execute runs first and Register is called on its result. If either throws, the
            // notification and the base Execute below are never reached.
            new TransferMeasurementsCommand().Execute().Register();

            String header = IoC.LanguageIsEnglish ? "Measurements" : "Замеры";
            String text = IoC.LanguageIsEnglish ? "Measurements of temperature and humidity have been transferred" : "Перенесены замеры температуры и влажности воздуха";
            IoC.Notification.Notify(header, text);

            base.Execute(args);
        }

        /// <summary>
        /// Returning false keeps this transfer out of automatic repetition.
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
