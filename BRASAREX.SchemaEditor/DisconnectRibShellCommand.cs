/*
 * Detaches each selected airway (IRib) from the airways connected to it. One
 * DisconnectRibFromOtherRibsCommand per rib goes into a single ContainerCommand, and ribs are
 * added in selection order. The container is executed and then registered, after which the base
 * Execute runs. The command is enabled whenever the selection contains at least one rib.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.Windows.Input;

namespace BRASAREX.SchemaEditor
{
    internal class DisconnectRibShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("69464761-68c5-4cea-ae85-647a50694b3d");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Disconnect from other airways" : "Отсоединение выработки от других выработок"; }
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
            // Materialising the query once means the emptiness check and the loop work on the same
            // list of ribs, even if OfType would return a different set later.
            var selectedRibs = SelectedRibs.ToList();
            if (selectedRibs.Count == 0) return;
            
            var command = new ContainerCommand();
            foreach (var rib in selectedRibs)
            {
                command.Add(new DisconnectRibFromOtherRibsCommand(rib));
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
            // The default key sequences are V then D, and R then D.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.V,
                SecondKey = Key.D,
            };

            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.R,
                SecondKey = Key.D
            };
        }
    }
}
