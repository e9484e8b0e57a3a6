/*
 * Deletes a visual object from the scene as an undoable command and can reverse that deletion.
 * Execute first looks for an inner-selection delete handler that applies to the object. If there
 * is one and IgnoreInnerSelection is off, that handler does the deletion. Otherwise the whole
 * object is removed from the scene, and the handlers the removal returns are kept. Undo reverses
 * whichever path Execute took, using the inner handler field to tell which one it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public class DeleteCommand : SceneCommandBase
    {
        public DeleteCommand(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            _visualObject = visualObject;
        }

        private readonly IVisualObject _visualObject;

        public bool DeleteEvenIfNotDeletable { get; set; }

        public bool IgnoreInnerSelection { get; set; }

        /// <summary>
        /// Set only after a deletion was attempted, so undo does nothing if Execute returned early.
        /// </summary>
        private bool _visualObjectWasDeleted;

        /// <summary>
        /// Non-null only when the inner-selection path was taken, which tells UndoInternal which
        /// branch to reverse.
        /// </summary>
        private IVisualObjectDeleteHandler _innerObjectDeleteHandler;

        private readonly List<IVisualObjectDeleteHandler> _deleteHandlers = new List<IVisualObjectDeleteHandler>();

        public IVisualObject DeletedObject
        {
            get { return _visualObject; }
        }

        public static IEnumerable<IVisualObjectDeleteHandler> DeleteVisualObject(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            return IoC.Scene.RemoveVisualObject(visualObject);
        }

        #region Overrides

        public override string DisplayName => IoC.LanguageIsEnglish ? "Deleting an object" : "Удаление объекта";

        protected override bool ExecuteInternal()
        {
            // Of all inner-selection handlers that accept the object, the one with the highest
            // Priority wins. For example, with priorities 1 and 5 the handler with priority 5 is
            // chosen.
            _innerObjectDeleteHandler = IoC.DeleteHandlers().Where(h => h.IsForInnerSelection).Where(h => h.IsApplicable(_visualObject)).OrderByDescending(h => h.Priority).FirstOrDefault();

            var result = true;

            if (_innerObjectDeleteHandler != null && !IgnoreInnerSelection)
            {
                result = _innerObjectDeleteHandler.Delete(_visualObject);

                _visualObject.Render();
            }
            else
            {
                // Cleared because a handler may have been found even though IgnoreInnerSelection
                // is set, and undo must not call it.
                _innerObjectDeleteHandler = null;

                if (!_visualObject.CanBeDeletedIndependently && !DeleteEvenIfNotDeletable)
                {
                    // The command fails without touching the scene, and _visualObjectWasDeleted
                    // stays false.
                    return false;
                }

                // Cleared so that running the command again does not restore handlers from an
                // earlier run.
                _deleteHandlers.Clear();
                _deleteHandlers.AddRange(DeleteVisualObject(_visualObject));
            }

            _visualObjectWasDeleted = true;

            return result;
        }

        protected override void UndoInternal()
        {
            if (!_visualObjectWasDeleted)
            {
                return;
            }

            if (_innerObjectDeleteHandler != null)
            {
                _innerObjectDeleteHandler.Restore();
            }
            else
            {
                // The object is put back before its handlers are restored, which reverses the
                // order used by the delete.
                IoC.Scene.AddVisualObject(_visualObject);

                foreach (var handler in _deleteHandlers)
                {
                    handler.Restore();
                }
            }

            _visualObject.Render();
        }

        #endregion
    }
}
