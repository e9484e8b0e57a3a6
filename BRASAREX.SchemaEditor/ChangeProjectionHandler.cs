/*
 * Turns projection messages from the message mediator into scene commands. The constructor
 * subscribes the static Action, with this instance as the subscriber. Action logs the message
 * fields to the console and handles an oblique message first, then returns. Otherwise it handles a
 * parallel message and ignores any other type. In both cases the north angle is applied before the
 * projection, and each command is executed and then registered with TransformRibs set.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;
using System;
using System.Runtime.InteropServices;

namespace BRASAREX.SchemaEditor
{
    internal sealed class ChangeProjectionHandler
    {
        readonly IMessageMediator _messageMediator;
        [DllImport("Kernel32")] public static extern void AllocConsole();
        public ChangeProjectionHandler()
        {
            _messageMediator = IoC.MessageMediator;
            _messageMediator.Subscribe(Action, this);
        }
        private static void Action([NotNull] Message message)
        {
            Console.WriteLine();
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            // The oblique projection is built from XOYAngle, YDistortion and ZDistortion.
            // NorthAngle goes only to the north command.
            var obliqueCommand = message as ExecuteObliqueProjectionCommand;
            if (obliqueCommand != null)
            {
                Console.WriteLine("obliqueProjectionCommand");
                Console.WriteLine("NorthAngle: " + obliqueCommand.NorthAngle);
                Console.WriteLine("YDistortion: " + obliqueCommand.YDistortion);
                Console.WriteLine("ZDistortion: " + obliqueCommand.ZDistortion);
                ExecuteSetNorthShellCommand(obliqueCommand.NorthAngle);
                new SetObliqueProjectionCommand(obliqueCommand.XOYAngle, obliqueCommand.YDistortion, obliqueCommand.ZDistortion)
                {
                    TransformRibs = true
                }.Execute().Register();
                return;
            }

            var parallelCommand = message as ExecuteParallelProjectionCommand;
            if (parallelCommand == null)
                return;

            Console.WriteLine("parallelProjectionCommand");
            Console.WriteLine("NorthAngle: " + parallelCommand.NorthAngle);
            Console.WriteLine("ZAngle: " + parallelCommand.ZAngle);
            Console.WriteLine("ZDistortion: " + parallelCommand.ZDistortion);
            ExecuteSetNorthShellCommand(parallelCommand.NorthAngle);
            new SetParallelProjectionCommand(parallelCommand.ZAngle, parallelCommand.ZDistortion)
            {
                TransformRibs = true
            }.Execute().Register();
        }
        private static void ExecuteSetNorthShellCommand(double northAngle)
        {
            // Zero is accepted and any negative angle throws. The exception leaves Action before
            // the projection command is created, so no projection command runs.
            if (northAngle < 0)
                throw new ArgumentOutOfRangeException(nameof(northAngle));
            new SetNorthCommand(northAngle, false) { TransformRibs = true }.Execute().Register();
        }
    }
}
