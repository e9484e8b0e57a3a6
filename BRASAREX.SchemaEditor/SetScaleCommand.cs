/*
 * Undoable command that sets the geolocation's horizontal scale and the height stretch from
 * NewOZDistortion, then brings the view back. Execute and undo share one frame: record the
 * projection type, take the schema centre, hide layers, and optionally save rib physical
 * coordinates around the scale change and re-apply them. After that the command calls
 * MoveStaticObjectIfNeeded with the centre, restores the view and layers, and refreshes the scene.
 * OldScale is captured during execute and is the value undo puts back.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class SetScaleCommand : SetProjectionCommand
    {
        public SetScaleCommand(double scale)
        {
            NewScale = scale;
        }

        private double NewScale { get; set; }

        /// <summary>
        /// Zero until ExecuteInternal has run once.
        /// </summary>
        private double OldScale { get; set; }

		public override string DisplayName => IoC.LanguageIsEnglish ? "Setting the actual scale" : "Задание физического масштаба на схеме";


        protected override bool ExecuteInternal()
        {
            var geolocation = IoC.Geolocation;
            if (geolocation == null)
            {
                return false;
            }

            var scene = IoC.Scene;

            var currentProjectionType = geolocation.ProjectionType;
            // Only Parallel and Oblique are recorded as the previous projection, and any other
            // type leaves PrevProjectionType unchanged.
            switch(currentProjectionType)
            {
                case ProjectionTypes.Parallel:
                    geolocation.PrevProjectionType = ProjectionTypes.Parallel;
                    break;
                case ProjectionTypes.Oblique:
                    geolocation.PrevProjectionType = ProjectionTypes.Oblique;
                    break;
                default:
                    geolocation.PrevProjectionType = geolocation.PrevProjectionType;
                    break;
            }

            // Taken before anything changes, so it reflects the layout at the old scale.
            var center = GetSchemaCenter();

            // Layers are hidden for the duration, and their prior visibility is kept for
            // RestoreLayersVisibility.
            var layers = HideLayersVisibilityAndSaveState();

            if (TransformRibs)
            {
                // Indicator locations are saved only here, and undo restores them. Physical
                // coordinates are saved before the scale change and re-applied after it.
                SaveIndicatorsLocations();
                SavePhysicalCoordinates();
            }

            // Kept for undo, and executing again overwrites it.
            OldScale = geolocation.ScaleXY;

            geolocation.ScaleXY = NewScale;

            // установка нового коэффициента растяжения по высоте
            geolocation.OZDistortion = NewOZDistortion;

            if (TransformRibs)
            {
                RestorePhysicalCoordinates();
            }

            // On execute, layers come back before the static object is adjusted and before the
            // view is restored.
            RestoreLayersVisibility(layers);

            MoveStaticObjectIfNeeded(center);

            new RestoreSceneViewCommand().Execute(null);

            scene.Refresh();

            return true;
        }

        /// <summary>
        /// This is async void, so the method returns to its caller at the await. The view restore,
        /// the layer restore and the refresh run about 300 ms later, after UndoInternal has
        /// returned.
        /// </summary>
        protected override async void UndoInternal()
        {
            var geolocation = IoC.Geolocation;
            if (geolocation == null)
            {
                return;
            }

            var currentProjectionType = geolocation.ProjectionType;
            switch (currentProjectionType)
            {
                case ProjectionTypes.Parallel:
                    geolocation.PrevProjectionType = ProjectionTypes.Parallel;
                    break;
                case ProjectionTypes.Oblique:
                    geolocation.PrevProjectionType = ProjectionTypes.Oblique;
                    break;
                default:
                    geolocation.PrevProjectionType = geolocation.PrevProjectionType;
                    break;
            }

            var center = GetSchemaCenter();

            // Unlike execute, coordinates are saved and indicator locations restored before the
            // scale is reset.
            var layerVisibleState = HideLayersVisibilityAndSaveState();
            if (TransformRibs)
            {
                SavePhysicalCoordinates();
                RestoreIndicatorsLocations();
            }

            IoC.Geolocation.ScaleXY = OldScale;
            
            if (TransformRibs)
            {
                RestorePhysicalCoordinates();
            }

            MoveStaticObjectIfNeeded(center);

            // Layers stay hidden until after this delay, whereas execute restores them before the
            // view.
            await System.Threading.Tasks.Task.Delay(300);


            new RestoreSceneViewCommand().Execute(null);
            RestoreLayersVisibility(layerVisibleState);


            IoC.Scene.Refresh();
        }
    }
}
