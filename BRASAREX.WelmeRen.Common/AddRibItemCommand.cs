/*
 * Records the addition of a rib item as an undoable scene command. The command is marked executed
 * when it is built, and executing it does no work. Undo removes the item from the scene.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AddRibItemCommand : SceneCommandBase
    {
        public AddRibItemCommand(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            _ribItem = ribItem;
            // Starts in the executed state, so the command can be undone without first being
            // executed.
            IsExecuted = true;
        }

        private IRibItem _ribItem;

        #region Overrides

        public override string DisplayName => string.Format(IoC.LanguageIsEnglish ? "Adding equipment ({0})" : "Добавление объекта на выработку ({0})", _ribItem.Template.DisplayName);

        protected override bool ExecuteInternal()
        {
            return true;
        }

        protected override void UndoInternal()
        {
            // The handlers returned by the removal are discarded, so this undo has nothing to
            // restore later.
            DeleteCommand.DeleteVisualObject(_ribItem);
        }

        #endregion
    }
}
