/*
 * Lazily created singleton holding a list of objects that have a rotation angle. Each add first
 * prunes entries that are visual objects no longer found in the scene; a reload whose IsCreated is
 * set replaces the list with an empty one. The constructor subscribes to IoC.Scene.SceneReloaded,
 * so the scene must exist before first access.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common.Common
{
    public sealed class VisualGridManager
    {
        private static VisualGridManager _instance;

        public static VisualGridManager GetInstance => _instance ?? (_instance = new VisualGridManager());

        public IReadOnlyCollection<IObjectWithRotationAngle> ObjectsWithRotationAngle { get; private set; }

        private VisualGridManager()
        {
            ObjectsWithRotationAngle = new List<IObjectWithRotationAngle>();

            IoC.Scene.SceneReloaded += SceneOnSceneReloaded;
        }

        public void AddObjectWithRotationAngle(IObjectWithRotationAngle objectWithRotationAngle)
        {
            CleanCheck();

            ((IList<IObjectWithRotationAngle>)ObjectsWithRotationAngle).Add(objectWithRotationAngle);
        }

        private void CleanCheck()
        {
            var allObjects = IoC.Scene.AllObjects().ToArray();

            // Only entries that are also IVisualObject are checked, so others are never pruned;
            // ToArray snapshots the stale set before removal from the list.
            foreach (var notExistingObject in ObjectsWithRotationAngle.OfType<IVisualObject>().Except(allObjects).ToArray())
            {
                ((IList<IObjectWithRotationAngle>)ObjectsWithRotationAngle).Remove((IObjectWithRotationAngle)notExistingObject);
            }
        }

        private void SceneOnSceneReloaded(object sender, SceneReloadedArgs e)
        {
            if (e.IsCreated)
            {
                ObjectsWithRotationAngle = new List<IObjectWithRotationAngle>();
            }
        }
    }
}
