/*
 * Enlarges one visual object and raises a scene change event, but only when Enlarge reports that
 * it did something. Undo calls Reduce as the inverse step.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Увеличение объекта
    /// </summary>
    class EnlargeObjectCommand : SceneCommandBase
    {
        public EnlargeObjectCommand(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");
            _visualObject = visualObject;
        }


        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Enlarging an object" : "Увеличение объекта";
            }
        }


        protected override bool ExecuteInternal()
        {
            if (_visualObject.Enlarge())
            {
                IoC.Scene.RaiseVisualObjectChanged(_visualObject);
                return true;
            }
            // If Enlarge refuses, nothing changed, no event is raised and execution reports
            // failure.
            return false;
        }


        protected override void UndoInternal()
        {
            // One Reduce step is treated as the exact inverse of the single Enlarge step done in
            // ExecuteInternal.
            _visualObject.Reduce();
            IoC.Scene.RaiseVisualObjectChanged(_visualObject);
        }
        //-
        readonly IVisualObject _visualObject;
    }
}
