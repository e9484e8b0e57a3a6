/*
 * Carries two flags with a scene-reload event, telling whether the scene was created and whether
 * it was merged; both are fixed at construction.
 */
namespace BRASAREX.WelmeRen.Common {
    using System;

    public class SceneReloadedArgs: EventArgs {
        public bool IsCreated {get;private set;}
        public bool IsMerged {get;private set;}

        public SceneReloadedArgs (bool isCreated, bool isMerged) {
            this.IsCreated = isCreated;
            this.IsMerged = isMerged;
        }
    }
}
