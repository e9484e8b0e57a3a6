/*
 * Removes redundant airways from the network by running an optimization task with every registered
 * rib selector, registers the result the task returns, and then shows a notification to the user.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    internal class OptimizeNetShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("48599c38-2f64-48aa-a755-73022eff9d0b");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Remove redundant airways"
            : "Оптимизация сети выработок";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            // The task works only on visible ribs. The selectors resolved from the container are
            // passed in ascending OrderIndex order, so their position in the array follows that
            // index rather than the order in which they were registered.
            new RibNetOptimizationTask
            {
                UseVisibleRibsOnly = true
            }.Optimize(IoC.Default.GetAll<IRibNetOptimizationRibSelector>()
                    .OrderBy(s => s.OrderIndex)
                    .ToArray())
                .Register();

            // The success message is shown unconditionally, even when nothing was removed.
            IoC.Default.Get<INotificationService>().Notify(IoC.LanguageIsEnglish
                    ? "Schema optimization"
                    : "Оптимизация сети",
                IoC.LanguageIsEnglish
                    ? "The schema was successfully optimized."
                    : "Сеть выработок была успешно оптимизирована.");
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
