/*
 * Switches the scene to a parallel projection with a given overhead angle and vertical distortion,
 * and undo returns to the projection type, angle and distortion saved on execute. Both directions
 * follow the same sequence. They note the schema centre, hide layers while saving their
 * visibility, change the geolocation settings, keep the static object placed relative to that
 * centre, and then restore the view and the layers. When TransformRibs is set, physical
 * coordinates are saved before the settings change and restored after it.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;

    internal class SetParallelProjectionCommand : SetProjectionCommand
    {
        public SetParallelProjectionCommand(double newAngle, double ozDistortion = 1d)
        {
            // The angle must lie in 0 to π/2, so it is given in radians; ozDistortion must be
            // positive and defaults to 1.
            if (newAngle < 0d)
            {
                throw new ArgumentOutOfRangeException("newAngle");
            }
            if (newAngle > Math.PI / 2)
            {
                throw new ArgumentOutOfRangeException("newAngle");
            }
            if (ozDistortion <= 0d)
            {
                throw new ArgumentOutOfRangeException("ozDistortion");
            }

            NewAngle = newAngle;
            NewOZDistortion = ozDistortion;
        }

        public double OldAngle { get; private set; }

        public double NewAngle { get; private set; }

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Setting a parallel projection" : "Задание параллельной проекции";

        protected override bool ExecuteInternal()
        {
            IGeolocationService geolocationService = IoC.Geolocation;
            if (geolocationService is null)
            {
                return false;
            }

            // The centre is taken before anything changes, so MoveStaticObjectIfNeeded can use the
            // pre-change position as its reference.
            Point schemaCenter = GetSchemaCenter();

            var layerVisibleState = HideLayersVisibilityAndSaveState();

            OldProjectionType = geolocationService.ProjectionType;
            OldAngle = geolocationService.OverheadAngle;
            OldOZDistortion = geolocationService.OZDistortion;

            // Indicator locations are saved only here and put back only by undo; physical
            // coordinates are saved on both paths.
            if (TransformRibs)
            {
                SaveIndicatorsLocations();
                SavePhysicalCoordinates();
            }

            geolocationService.ProjectionType = ProjectionTypes.Parallel;
            geolocationService.OverheadAngle = NewAngle;
            geolocationService.OZDistortion = NewOZDistortion;

            // Restoring runs after the three settings are assigned, so the saved coordinates are
            // applied with the new projection already in place.
            if (TransformRibs)
            {
                RestorePhysicalCoordinates();
            }

            RestoreLayersVisibility(layerVisibleState);

            MoveStaticObjectIfNeeded(schemaCenter);

            // The visible area is cleared and the scene redrawn before RestoreSceneViewCommand
            // runs on it.
            IoC.Scene.UnsetVisibleArea();
            IoC.Scene.Refresh();

            new RestoreSceneViewCommand().Execute(null);

            return true;
        }

        protected override async void UndoInternal()
        {
            IGeolocationService geolocationService = IoC.Geolocation;
            if (geolocationService is null)
            {
                return;
            }

            Point schemaCenter = GetSchemaCenter();

            var layerVisibleState = HideLayersVisibilityAndSaveState();

            if (TransformRibs)
            {
                SavePhysicalCoordinates();
                RestoreIndicatorsLocations();
            }

            geolocationService.ProjectionType = OldProjectionType;
            geolocationService.OverheadAngle = OldAngle;
            geolocationService.OZDistortion = OldOZDistortion;

            if (TransformRibs)
            {
                RestorePhysicalCoordinates();
            }

            MoveStaticObjectIfNeeded(schemaCenter);

            // Undo waits 300 ms, then restores the view before the layer visibility. This is the
            // reverse of execute, where layers come back before the refresh and the view restore.
            await Task.Delay(300);
            new RestoreSceneViewCommand().Execute(null);
            RestoreLayersVisibility(layerVisibleState);
            IoC.Scene.Refresh();
        }
    }
}
