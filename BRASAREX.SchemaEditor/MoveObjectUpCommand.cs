/*
 * Raises each given object in the stacking order of layer levels. For each object, MoveObjectUp
 * walks upward level by level from the object's current level. It stops at the first level whose
 * objects overlap the object. If none overlaps up to the layer's top, it uses the top level. If
 * the object is already on that top level, it either adds a new level to its own layer or moves to
 * the bottom level of the layer above, creating a level there if that bottom level is occupied.
 * All moves run together in one ContainerCommand, and undo reverses it before removing the created
 * level.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Перемещение объекта вверх.
    /// </summary>
    class MoveObjectUpCommand : SceneCommandBase
    {
        public MoveObjectUpCommand(params ITopLayerLevelObject[] layerObjects)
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
                return IoC.LanguageIsEnglish ? "Moving the selected objects up" : "Перемещение объектов вверх";
            }
        }


        /// <summary>
        /// Reports whether the target overlaps anything on the level. It ignores the target itself,
        /// rib end nodes and objects raised by this same command, so a group never blocks its own
        /// members.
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

        private ChangeObjectLayerLevelCommand MoveObjectUp(ITopLayerLevelObject layerObject)
        {
            // An object not placed on any level is left out of the move.
            if (layerObject.LayerLevel == null)
                return null;

            var initialLayerLevel = layerObject.LayerLevel;
            layerObject.Perimeter();
            ILayerLevel targetLayerLevel = null;

            //---
            var prev = initialLayerLevel;
            // Each pass looks at the level directly above prev; LevelAbove returning prev itself
            // marks the top of the layer.
            while (true)
            {
                var level = prev.LevelAbove();
                if (level == prev) // самый верхний уровень
                {
                    // Reaching the top with no overlap found on the way while the object is still
                    // below it: the object rises to the top level.
                    if (level.IsAbove(layerObject.LayerLevel))
                    {
                        targetLayerLevel = level;
                        break;
                    }

                    else if (LayerLevelIntersectsObjects(level, layerObject))
                    {
                        // The object is already on the top level and overlaps something there, so
                        // a new level is added to its own layer, with the flag set to false, and
                        // becomes the target.
                        _addLevelCommand = new AddLayerLevelCommand(
                            layerObject.Layer, false);
                        _addLevelCommand.Execute();
                        targetLayerLevel = _addLevelCommand.CreatedLevel;
                        break;
                    }

                    // The object is alone on the top level, so it moves to the next layer up; when
                    // there is none, the object is not moved.
                    var nextLayer = layerObject.Layer.LayerAbove();
                    if (nextLayer == layerObject.Layer) // самый верхний слой
                        return null;
                    var nextLayerBottomLevel = nextLayer.BottomLevel;
                    // The upper layer's bottom level is used only if nothing there overlaps the
                    // object.
                    if (!LayerLevelIntersectsObjects(nextLayerBottomLevel, layerObject))
                    {
                        targetLayerLevel = nextLayerBottomLevel;
                        break;
                    }

                    // все занято - создаем уровень
                    _addLevelCommand = new AddLayerLevelCommand(
                        nextLayer, true);
                    _addLevelCommand.Execute();
                    targetLayerLevel = _addLevelCommand.CreatedLevel;
                    break;
                }
                else // не самый верхний уровень
                {
                    // Below the top, the walk stops at the first level holding an overlapping
                    // object; for example, an object on level 1 with level 2 free and level 3
                    // overlapping ends on level 3.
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
            // A new container is built on every execution, so targets are recomputed from the
            // current layout.
            _containerCommand = new ContainerCommand();
            foreach (ITopLayerLevelObject layerObject in _layerObjects)
            {
                ChangeObjectLayerLevelCommand objectLayerLevelCommand = MoveObjectUp(layerObject);
                // Objects that cannot move yield null and are left out.
                if (objectLayerLevelCommand != null)
                    _containerCommand.Add(objectLayerLevelCommand);
            }

            _containerCommand.Execute();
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
        /// Holds the level-creation command from the most recent MoveObjectUp call that needed one;
        /// UndoInternal undoes it after the container.
        /// </summary>
        AddLayerLevelCommand _addLevelCommand;
        /// <summary>
        /// The set drops duplicate arguments and also serves as the exclusion list for
        /// LayerLevelIntersectsObjects.
        /// </summary>
        readonly HashSet<ITopLayerLevelObject> _layerObjects = new HashSet<ITopLayerLevelObject>();
    }
}
