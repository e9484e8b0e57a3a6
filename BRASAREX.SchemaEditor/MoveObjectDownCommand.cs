/*
 * Lowers each given object in the stacking order of layer levels. For each object, MoveObjectDown
 * walks downward level by level from the object's current level. It stops at the first level whose
 * objects overlap the object. If none overlaps down to the layer's bottom, it uses the bottom
 * level. If the object is already on that bottom level, it either adds a new level to its own
 * layer or moves to the top level of the layer below, creating a level there if that top level is
 * occupied. The resulting ChangeObjectLayerLevelCommands run together in one ContainerCommand.
 * Undo reverses that container and then removes the created level.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Перемещение объекта вниз.
    /// Т.е. объект, который должен быть ниже, заливается под объекты, которые выше.
    /// </summary>
    class MoveObjectDownCommand : SceneCommandBase
    {
        public MoveObjectDownCommand(params ITopLayerLevelObject[] layerObjects)
        {
            if (layerObjects == null)
                throw new ArgumentNullException("layerObjects");
            for (var i = 0; i < layerObjects.Length; i++)
                _layerObjects.Add(layerObjects[i]);
        }


        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Moving the selected objects down" : "Перемещение объектов вниз";
            }
        }


        /// <summary>
        /// Reports whether the target's perimeter overlaps any object on the level. It skips the
        /// target itself, rib end nodes and any object moved by this same command, so objects moved
        /// together never block each other.
        /// </summary>
        private bool LayerLevelIntersectsObjects(ILayerLevel targetLayerLevel, ITopLayerLevelObject targetObject)
        {
            System.Windows.Rect targetPerimeter = targetObject.Perimeter();
            IList<ITopLayerLevelObject> layerObjects = targetLayerLevel.AllTopObjects;
            // i holds the count and j walks the indices 0 to count - 1.
            for (int i = layerObjects.Count, j = 0; j < i; j++)
            {
                ITopLayerLevelObject layerObject = layerObjects[j];
                if ((layerObject != targetObject) && !(layerObject is IRibEndNode) && !_layerObjects.Contains(layerObject) && targetPerimeter.IntersectsWith(layerObject.Perimeter()))
                    return true;
            }
            return false;
        }


        private ChangeObjectLayerLevelCommand MoveObjectDown(ITopLayerLevelObject layerObject)
        {
            // An object not placed on any level is left out of the move.
            if (layerObject.LayerLevel == null)
                return null;

            var initialLayerLevel = layerObject.LayerLevel;
            layerObject.Perimeter();
            ILayerLevel targetLayerLevel = null;

            //---
            var prev = initialLayerLevel;
            // Each pass looks at the level directly below prev; LevelBelow returning prev itself
            // marks the bottom of the layer.
            while (true)
            {
                var level = prev.LevelBelow();
                if (level == prev) // самый нижний уровень
                {
                    // Reaching the bottom with no overlap found on the way while the object is
                    // still above it: the object drops to the bottom level.
                    if (layerObject.LayerLevel.IsAbove(level))
                    {
                        targetLayerLevel = level;
                        break;
                    }

                    else if (LayerLevelIntersectsObjects(level, layerObject))
                    {
                        // The object is already on the bottom level and overlaps something there,
                        // so a new level is added to its own layer, with the flag set to true, and
                        // becomes the target.
                        _addLevelCommand = new AddLayerLevelCommand(
                          layerObject.Layer, true);
                        _addLevelCommand.Execute();
                        targetLayerLevel = _addLevelCommand.CreatedLevel;
                        break;
                    }

                    // The object is alone on the bottom level, so it moves to the next layer down;
                    // when there is none, the object is not moved.
                    var prevLayer = layerObject.Layer.LayerBelow();
                    if (prevLayer == layerObject.Layer) // самый нижний слой
                        return null;
                    var prevLayerTopLevel = prevLayer.TopLevel;
                    // The lower layer's top level is used only if nothing there overlaps the
                    // object.
                    if (!LayerLevelIntersectsObjects(prevLayerTopLevel, layerObject))
                    {
                        targetLayerLevel = prevLayerTopLevel;
                        break;
                    }

                    // все занято - создаем уровень
                    _addLevelCommand = new AddLayerLevelCommand(
                      prevLayer, false);
                    _addLevelCommand.Execute();
                    targetLayerLevel = _addLevelCommand.CreatedLevel;
                    break;
                }
                else // не самый нижний уровень
                {
                    // Above the bottom, the walk stops at the first level holding an overlapping
                    // object and skips free levels; for example, an object on level 3 with level 2
                    // free and level 1 overlapping ends on level 1.
                    if (LayerLevelIntersectsObjects(level, layerObject))
                    {
                        targetLayerLevel = level;
                        break;
                    }
                    else
                        prev = level;
                }
            }
            //-

            return new ChangeObjectLayerLevelCommand(layerObject, targetLayerLevel);
        }

        protected override bool ExecuteInternal()
        {
            // A new container is built on every execution, so re-execution recomputes targets from
            // the current layout.
            _containerCommand = new ContainerCommand();
            foreach (ITopLayerLevelObject layerObject in _layerObjects)
            {
                ChangeObjectLayerLevelCommand objectLayerLevelCommand = MoveObjectDown(layerObject);
                // Objects that cannot move yield null and are left out, so the container holds
                // only real moves.
                if (objectLayerLevelCommand != null)
                    _containerCommand.Add(objectLayerLevelCommand);
            }

            _containerCommand.Execute();
            // The result is whatever the container reports after running all collected moves.
            return _containerCommand.IsExecuted;
        }

        /// <summary>
        /// The moved objects are restored before the level created for them is removed.
        /// </summary>
        protected override void UndoInternal()
        {
            if (_containerCommand != null)
                _containerCommand.Undo();

            if (_addLevelCommand != null)
                _addLevelCommand.Undo();
        }

        //--------
        ContainerCommand _containerCommand;
        /// <summary>
        /// Holds the level-creation command from the most recent MoveObjectDown call that needed
        /// one; UndoInternal undoes it after the container.
        /// </summary>
        AddLayerLevelCommand _addLevelCommand;
        /// <summary>
        /// The set drops duplicate arguments and also serves as the exclusion list for
        /// LayerLevelIntersectsObjects.
        /// </summary>
        readonly HashSet<ITopLayerLevelObject> _layerObjects = new HashSet<ITopLayerLevelObject>();
    }
}
