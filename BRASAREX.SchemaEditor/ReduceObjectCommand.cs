/*
 * Reduces one visual object and raises a scene change event, but only when Reduce reports that it
 * did something. Undo calls Enlarge as the inverse step.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Уменьшение объекта
    /// </summary>
    class ReduceObjectCommand : SceneCommandBase
    {
        public ReduceObjectCommand(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");
            _visualObject = visualObject;
        }


        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Reducing an object" : "Уменьшение объекта";
            }
        }


        protected override bool ExecuteInternal()
        {
            if (_visualObject.Reduce())
            {
                IoC.Scene.RaiseVisualObjectChanged(_visualObject);
                return true;
            }
            // If Reduce refuses, nothing changed, no event is raised and execution reports
            // failure.
            return false;
        }


        protected override void UndoInternal()
        {
            // One Enlarge step is treated as the exact inverse of the single Reduce step done in
            // ExecuteInternal.
            _visualObject.Enlarge();
            IoC.Scene.RaiseVisualObjectChanged(_visualObject);
        }
        //-
        readonly IVisualObject _visualObject;
    }
}
