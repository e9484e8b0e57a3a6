/*
 * Places a clipboard object into the scene as an undoable command. On execute it re-adds the
 * object itself when the clipboard holds a cut, or a copy of it otherwise. Every registered paste
 * handler that applies to the added object then completes the paste, using the copied source
 * object and the motion vector. Undo removes whichever object was added.
 */
using Ninject;
using Ninject.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class PasteCommand : SceneCommandBase
    {
        public IVisualObject VisualObject { get; private set; }
        public IVisualObject CopiedVisualObject { get; private set; }
        private readonly Vector _motionVector;
        private IVisualObject _pastedVisualObject;
        /// <summary>
        /// Handlers picked during execution from the Ninject kernel by their IsApplicable check,
        /// kept in the order the kernel returned them.
        /// </summary>
        private readonly List<IVisualObjectPasteHandler> _usedHandlers = new List<IVisualObjectPasteHandler>();

        /// <summary>
        /// Only visualObject is required; copiedObject may be null and is handed to the handlers as
        /// it is.
        /// </summary>
        public PasteCommand(IVisualObject visualObject
                            , IVisualObject copiedObject
                            , Vector motionVector)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            VisualObject = visualObject;
            CopiedVisualObject = copiedObject;
            _motionVector = motionVector;
        }

        /// <summary>
        /// The text is chosen by IoC.LanguageIsEnglish, with Russian as the alternative.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Pasting objects from the clipboard"
                                                                    : "Вставка объектов из буфера обмена";
        /// <summary>
        /// Создать новый объект из информации о нём, либо поменять местоположение старого.
        /// </summary>
        protected override bool ExecuteInternal()
        {
            // After a cut the original object is moved back into the scene rather than duplicated.
            var copyOfObject = VisualObject;
            if (!IoC.Clipboard.IsCut)
            {
                copyOfObject = VisualObject.Copy(false, true, false);
            }

            IoC.Scene.AddVisualObject(copyOfObject);
            _pastedVisualObject = copyOfObject;

            _usedHandlers.AddRange(
                IoC.Default.GetAll<IVisualObjectPasteHandler>()
                   .Where(h => h.IsApplicable(copyOfObject)));

            // With no applicable handler the object still stays in the scene, but the command
            // reports failure.
            if (_usedHandlers.Any())
            {
                var result = true;
                for (int i = 0; i < _usedHandlers.Count; i++)
                {
                    // Because && short-circuits, once a handler returns false the later handlers
                    // are not called and the result stays false.
                    result = result && (_usedHandlers[i].Paste(copyOfObject, CopiedVisualObject, _motionVector));
                }

                copyOfObject.Render();
                return result;
            }

            return false;
        }

        /// <summary>
        /// Falls back to VisualObject when execution never stored a pasted object.
        /// </summary>
        protected override void UndoInternal() => IoC.Scene.RemoveVisualObject(_pastedVisualObject ?? VisualObject);
    }
}
