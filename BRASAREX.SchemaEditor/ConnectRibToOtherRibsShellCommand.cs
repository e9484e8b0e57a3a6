/*
 * Connects each selected airway (IRib) to other ribs, with one CombineRibCommand per rib. All of
 * these are collected in one ContainerCommand, which is executed and registered, and then the base
 * Execute runs. Every CombineRibCommand is created with UseRibsFromTheSameLayerLevel switched off.
 * The default shortcuts are the key sequences V then C and R then C.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ConnectRibToOtherRibsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("b85ce3b3-9a67-4c1f-8a93-482104e55c92");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Connect to other airways" : "Соединение выработки с другими выработками"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            return SelectedRibs.Any();
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }

        public override void Execute(object args)
        {
            // This is a snapshot of the lazy selection query. If it is empty, Execute returns
            // before any command is built or registered.
            var selectedRibs = SelectedRibs.ToList();
            if (selectedRibs.Count == 0) return;
            var command = new ContainerCommand();
            foreach (var rib in selectedRibs)
            {
                // Each rib gets the same settings, and no rib is treated differently because of
                // its position in the selection.
                command.Add(new CombineRibCommand(rib) { UseRibsFromTheSameLayerLevel = false });
            }
            command.Execute();
            command.Register();

            base.Execute(args);
        }
        public override bool CanBeAutoRepeated
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.V,
                SecondKey = Key.C,
            };

            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.R,
                SecondKey = Key.C
            };
        }
    }
}
