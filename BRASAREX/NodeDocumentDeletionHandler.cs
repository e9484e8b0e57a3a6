/*
 * On document deletion, clears the document reference from each scene node pointing to it and
 * raises VisualObjectChanged for each node it changed.
 */
using BRASAREX.WelmeRen.Common;
using System;


namespace BRASAREX
{
    class NodeDocumentDeletionHandler : IDocumentDeletionHandler
    {
        public void DeleteDocument(BRASAREX.WelmeRen.Common.Document document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));

            foreach (var node in IoC.Scene.Nodes())
            {
                // Nodes that point to another document are left untouched and raise no change
                // event.
                if (node.DocumentId != document.Id)
                    continue;

                node.DocumentId = null;
                IoC.Scene.RaiseVisualObjectChanged(node);
            }
        }
    }
}
