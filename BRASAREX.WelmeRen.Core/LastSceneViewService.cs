/*
 * Remembers the scene's visible area and the navigator's viewport so a later call can put the view
 * back, for example after the scene content is reloaded. SaveCurrentView records both values.
 * RestoreLastView reapplies them only where they still fit the current scene and falls back to the
 * whole content otherwise.
 */
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    public class LastSceneViewService
    {
		#region Singleton
		private static LastSceneViewService _default;

		public static LastSceneViewService Default => _default ?? (_default = new LastSceneViewService());

        private LastSceneViewService()
        {}
		#endregion

        /// <summary>
        /// Null until SaveCurrentView runs while a scene exists. A save with no scene keeps the
        /// earlier value.
        /// </summary>
        public Rect? LastSceneVisibleArea { get; set; }

        public Rect? LastNavigatorViewport { get; set; }

        public void SaveCurrentView()
        {
            if (IoC.Scene != null)
                LastSceneVisibleArea = IoC.Scene.VisibleArea;

            var navigator = IoC.Navigator;
            if (navigator != null)
                LastNavigatorViewport = navigator.Viewport;
        }

        public void RestoreLastView(bool isMerged = false)
        {
            var scene = IoC.Scene;
            if (scene != null)
            {
                // The saved area is reused only if one of the scene's view frames has exactly that
                // rectangle. A merge, no saved area or no match clears the visible area instead.
                if (!isMerged && LastSceneVisibleArea != null
                    && scene.ViewFrames.FirstOrDefault(f => f.Frame == LastSceneVisibleArea.Value) != null)
                {
                    scene.SetVisibleArea(LastSceneVisibleArea.Value);
                }
                else
                {
                    scene.UnsetVisibleArea();
                }

                var navigator = IoC.Default.TryGet<INavigator>();
                if (navigator != null)
                {
                    if (!isMerged && LastNavigatorViewport != null)
                    {
                        var contentArea = scene.ContentArea();
                        // Example: saved viewport (0,0,100,100) and content (50,50,200,200)
                        // overlap, so the saved viewport is restored. With content at
                        // (500,500,10,10) there is no overlap, so the viewport is set to the
                        // content area.
                        if (contentArea.IntersectsWith(LastNavigatorViewport.Value))
                        {
                            navigator.Viewport = LastNavigatorViewport.Value;
                        }
                        else
                        {
                            navigator.Viewport = contentArea;                            
                        }
                    }
                    else
                    {
                        navigator.Viewport = scene.ContentArea();
					}
						
				}
            }
        }
    }
}
