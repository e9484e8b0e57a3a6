/*
 * Reverses the direction of one directed scene object. A rib is handed to a ReverseRibCommand,
 * which is kept so it can be undone. Any other object is reversed in place, announced to the scene
 * and re-rendered. Undo either undoes that nested command or reverses the object a second time,
 * because reversing twice restores the original direction.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Изменение направления объекта.  
    /// </summary>
    class ChangeObjectDirectionCommand : SceneCommandBase
    {
        public ChangeObjectDirectionCommand(IDirectedVisualObject directedObject)
        {
            if (directedObject == null)
                throw new ArgumentNullException("directedObject");
            _directedObject = directedObject;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Reversing the direction of an object" : "Изменение направления объекта"; }
        }

        protected override bool ExecuteInternal()
        {
            if (_directedObject is IRib)
            {
                // Storing the nested command lets UndoInternal tell which branch ran: a non-null
                // value means the rib path was taken.
                _reverseRibCommand = new ReverseRibCommand((IRib) _directedObject);
                _reverseRibCommand.Execute();
            }
            else
            {
                _directedObject.Reverse();
                IoC.Scene.RaiseVisualObjectChanged(_directedObject);
                _directedObject.Render();
            }
            // Success is reported in both branches; the nested command's result is not checked.
            return true;
        }

        protected override void UndoInternal()
        {
            if (_reverseRibCommand != null)
                _reverseRibCommand.Undo();
            else
            {
                // Calling Reverse again is the inverse, so no prior direction needs to be saved.
                _directedObject.Reverse();
                IoC.Scene.RaiseVisualObjectChanged(_directedObject);
                _directedObject.Render();
            }
        }
        //-
        readonly IDirectedVisualObject _directedObject;
        ReverseRibCommand _reverseRibCommand;
    }
}
