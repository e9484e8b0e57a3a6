/*
 * Undoable scene command for one drag gesture. On execute it picks the highest-priority movement
 * handler that accepts the object at the press point, then relays later pointer moves, the drop
 * and undo to that handler. ExecuteOnceMore and StopExecuting follow a successful execute. After
 * the drop and after undo the registered after-movement handlers are told the object moved, and
 * the object is re-rendered at every step.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MoveCommand : SceneCommandBase
    {
        private readonly IVisualObject _visualObject;
        private readonly Vector _vector;
        private readonly Point _newLocation;
        private IVisualObjectMovementHandler _movementHandler;

        public MoveCommand(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            _visualObject = visualObject;
            _vector = vector;
            _newLocation = newPosition;
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Moving an object" : "Перемещение объекта";


        protected override bool ExecuteInternal()
        {
            // A zero-length drag does nothing and reports failure.
            if (_vector.Length < double.Epsilon)
            {
                return false;
            }

            // The press point is the new location minus the vector, which is where the drag
            // started, and handlers hit-test against it. Example: new location (110,50) with
            // vector (10,0) tests (100,50).
            var handlers = IoC.MovementHandlers().Where(h => h.IsApplicable(_visualObject, _newLocation - _vector));
            // OrderByDescending is stable, so among equal priorities the first handler returned by
            // IoC.MovementHandlers wins.
            _movementHandler = handlers.OrderByDescending(h => h.Priority).FirstOrDefault();

            if (_movementHandler != null)
            {
                var res = _movementHandler.Move(_visualObject, _vector, _newLocation);
                _visualObject.Render(true);
                return res;
            }

            return false;
        }

        private void RegisterMovement(IVisualObject visualObject)
        {
            var registers = IoC.AfterMovementHandlers();
            for (int i = 0; i < registers.Count; i++)
            {
                registers[i].RegisterMovement(visualObject);
            }
        }

        public void ExecuteOnceMore(Vector vector, Point newPosition)
        {
            // Without a chosen handler only the re-render happens.
            if (_movementHandler != null)
            {
                _movementHandler.MoveNext(vector, newPosition);
            }
            _visualObject.Render(true);
        }

        public void StopExecuting()
        {
            if (_movementHandler != null)
            {
                _movementHandler.Stop();
                // After-movement handlers are notified only when a handler was chosen.
                RegisterMovement(_visualObject);
            }
            _visualObject.Render(true);
        }

        protected override void UndoInternal()
        {
            if (_movementHandler != null)
            {
                _movementHandler.Restore();
                RegisterMovement(_visualObject);
            }
            _visualObject.Render(true);
        }
    }
}
