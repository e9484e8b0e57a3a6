/*
 * On shell activation, an add command is bound as an IShellCommand constant in the default kernel
 * for each UI-visible node template and for every rib item template. A handler is also attached to
 * SceneReloaded, so ReverseRibCommand.ReverseAllReversedRibs runs after each scene reload.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Parameters;

using BRASAREX.WelmeRen.Core;

namespace BRASAREX.SchemaEditor
{
    internal class SchemaEditorActivationHandler : IShellActivationHandler
    {
        public double OrderIndex
        {
            get
            {
                return 1;
            }
        }

        public void Handle()
        {
            RegisterNodeShellCommands();
            RegisterRibItemShellCommands();
            // The lambda ignores sender and arguments and runs on every reload, not only the first
            // one.
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                ReverseRibCommand.ReverseAllReversedRibs();
            };
        }

        private void RegisterNodeShellCommands()
        {
            // The template list is copied with ToList, so the loop iterates a fixed snapshot while
            // it binds commands.
            var nodeTemplates = IoC.Default.Get<INodeTemplateService>().Templates.ToList();
            for (int i = 0; i < nodeTemplates.Count; i++)
            {
                var nodeTemplate = nodeTemplates[i];
                // Templates with IsUIVisible false get no add command, so the shell never offers
                // them.
                if (nodeTemplate.IsUIVisible)
                {
                    IoC.Default.Bind<IShellCommand>().ToConstant(new AddNodeShellCommand(nodeTemplate));
                }
            }
        }

        private void RegisterRibItemShellCommands()
        {
            var ribItemTemplates = IoC.Default.Get<IRibItemTemplateService>().Templates.ToList();
            for (int i = 0; i < ribItemTemplates.Count; i++)
            {
                var ribItemTemplate = ribItemTemplates[i];
                // Unlike the node loop, this loop has no visibility filter, so each rib item
                // template gets its own add command.
                IoC.Default.Bind<IShellCommand>().ToConstant(new AddRibItemShellCommand(ribItemTemplate));
            }
        }
    }
}
