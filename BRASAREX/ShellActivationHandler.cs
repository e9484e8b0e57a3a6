/*
 * Completes shell start-up and carries OrderIndex 1000. It binds the activation service,
 * initializes the modules that have a license key and runs the activation handlers those modules
 * add. It then registers every bound display mode with the scene and adds shell commands for the
 * visible display modes and for each options form. It registers the default shortcuts of all shell
 * commands and refreshes the physical-quantity service if one is bound. The order of these steps
 * matters: commands are built from Scene.DisplayModes only after registration, and shortcuts are
 * gathered only after all commands are bound.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX
{
    internal class ShellActivationHandler : IShellActivationHandler
    {
        public double OrderIndex => 1000;

        public void Handle()
        {
            RegisterActivationService();

            RegisterSceneDisplayModes();

            RegisterDisplayModelShellCommands();

            RegisterOptionsFormShellCommands();

            RegisterDefaultShortcuts();

            UpdateQuantityUnitsService();
        }

        /// <summary>
        /// The activation service is bound as a constant first, so that the module initialization
        /// below, and anything it resolves, can get it.
        /// </summary>
        private void RegisterActivationService()
        {
            IoC.Default.Bind<IActivationService>().ToConstant(ActivationService.Default);
            // Records the handler types known before any module initializes, so the second loop
            // runs only handlers that the modules bind afterwards.
            var handlerTypes = IoC.Default.GetAll<IShellActivationHandler>().Select(h => h.GetType()).ToList();
            // The modules loaded before the service was bound: Initialize those it holds a key for.
            foreach (var module in IoC.Default.GetModules().OfType<IModuleInfo>()
                .Where(m => !string.IsNullOrEmpty(ActivationService.Default.ModuleLicenseKey(m.Id))))
                module.Initialize();
            // The start handlers those modules bound were not among the ones the main window runs.
            foreach (var handler in IoC.Default.GetAll<IShellActivationHandler>()
                .Where(h => !handlerTypes.Contains(h.GetType())).OrderBy(h => h.OrderIndex))
                handler.Handle();
        }

        /// <summary>
        /// Every display mode the modules bound, licensed ones included, is shown through the scene.
        /// </summary>
        private void RegisterSceneDisplayModes()
        {
            foreach (var mode in IoC.Default.GetAll<ISceneDisplayMode>())
                IoC.Scene.RegisterDisplayMode(mode);
        }

        private void RegisterDisplayModelShellCommands()
        {

            // Working on a list copy means that binding commands cannot change the collection
            // while it is being enumerated.
            foreach (ISceneDisplayMode mode in IoC.Scene.DisplayModes.ToList())
            {
                if (!mode.IsUIVisible)
                {
                    continue;
                }

                IoC.Default.Bind<IShellCommand>().ToConstant(new EnableSceneDisplayModeCommand(mode));
            }
        }

        private void RegisterOptionsFormShellCommands()
        {
            foreach (IOptionsForm options in IoC.Default.GetAll<IOptionsForm>().ToList())
            {
                IoC.Default.Bind<IShellCommand>()
                    .ToConstant(new OpenOptionsFormShellCommand(options));
            }
        }

        private void RegisterDefaultShortcuts()
        {
            IKeyboardShortcutService shortcutService = IoC.Default.Get<IKeyboardShortcutService>();

            // Every shell command bound by the earlier steps is included here, because GetAll runs
            // after those bindings.
            IoC.Default.GetAll<IShellCommand>().ToList().ForEach(command =>
                command.DefaultShortcuts().ToList().ForEach(shortcut =>
                    shortcutService.AddCommandShortcut(shortcut, true)));
        }

        private void UpdateQuantityUnitsService()
        {
            IPhysicalQuantityService physicalQuantityService =
                IoC.Default.TryGet<IPhysicalQuantityService>();

            if (physicalQuantityService != null)
            {
                physicalQuantityService.Refresh();
            }
        }
    }
}
