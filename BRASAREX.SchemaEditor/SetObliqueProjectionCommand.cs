/*
 * Switches the geolocation service to an oblique projection with a given OY angle and OY and OZ
 * distortions, and restores the previous projection type and parameters on undo. Both directions
 * record the schema centre and hide the layers while the projection changes. When TransformRibs is
 * set, rib geometry is carried across by saving coordinates before the switch and restoring them
 * after it. Layer visibility is then restored and static objects are repositioned against the
 * saved centre.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Задание косоугольной проекции.
	/// </summary>
	internal class SetObliqueProjectionCommand : SetProjectionCommand
	{
		public double OldOYAngle { get; private set; }

		public double OldOYDistortion { get; private set; }
		
		public double NewOYAngle { get; private set; }

		public double NewOYDistortion { get; private set; }

		/// <summary>
		/// Accepts oyAngle strictly between 0 and π, oyDistortion above 0 and up to 2, and
		/// ozDistortion above 0, which defaults to 1.
		/// </summary>
		public SetObliqueProjectionCommand(double oyAngle, double oyDistortion, double ozDistortion = 1)
		{
			if (oyAngle <= 0)
				throw new ArgumentOutOfRangeException(nameof(oyAngle));
			if (oyAngle >= Math.PI)
				throw new ArgumentOutOfRangeException(nameof(oyAngle));
			if (oyDistortion <= 0)
				throw new ArgumentOutOfRangeException(nameof(oyDistortion));
			if (oyDistortion > 2)
				throw new ArgumentOutOfRangeException(nameof(oyDistortion));
			if (ozDistortion <= 0)
				throw new ArgumentOutOfRangeException(nameof(ozDistortion));

			NewOYAngle = oyAngle;
			NewOYDistortion = oyDistortion;
			NewOZDistortion = ozDistortion;
		}

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Setting an oblique projection"
			: "Задание косоугольной проекции";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			{
				IGeolocationService geolocationService = IoC.Geolocation;
			    if (geolocationService == null) return false;

                IScene scene = IoC.Scene;
				System.Windows.Point center = GetSchemaCenter();
				// Returns each layer with its former visibility so the same set can be restored
				// after the change.
				IEnumerable<(ILayer layer, bool isVisible)> layerVisibleState = HideLayersVisibilityAndSaveState();
				OldProjectionType = geolocationService.ProjectionType;
				OldOYAngle = geolocationService.OYAngle;
				OldOYDistortion = geolocationService.OYDistortion;
				OldOZDistortion = geolocationService.OZDistortion;

				// Physical coordinates are saved under the old projection and restored under the
				// new one, so the saved geometry is applied again once the projection has changed.
				if (TransformRibs)
				{
					SaveIndicatorsLocations();
					SavePhysicalCoordinates();
				}

				geolocationService.ProjectionType = ProjectionTypes.Oblique;
				geolocationService.OYAngle = NewOYAngle;
				geolocationService.OYDistortion = NewOYDistortion;
				geolocationService.OZDistortion = NewOZDistortion;

				if (TransformRibs)
					RestorePhysicalCoordinates();

				RestoreLayersVisibility(layerVisibleState);
				MoveStaticObjectIfNeeded(center);

			    scene.Refresh();
			    return true;
			}
		}

		/// <inheritdoc />
		protected override async void UndoInternal()
		{
			if (IoC.Geolocation == null)
				return;
			System.Windows.Point center = GetSchemaCenter();
			IEnumerable<(ILayer layer, bool isVisible)> layerVisibleState = HideLayersVisibilityAndSaveState();

			if (TransformRibs)
			{
				// On undo the indicator locations are restored rather than saved, which returns
				// them to where execute found them.
				SavePhysicalCoordinates();
				RestoreIndicatorsLocations();
			}

			IoC.Geolocation.ProjectionType = OldProjectionType;
			IoC.Geolocation.OYAngle = OldOYAngle;
			IoC.Geolocation.OYDistortion = OldOYDistortion;
			IoC.Geolocation.OZDistortion = OldOZDistortion;

			if (TransformRibs)
				RestorePhysicalCoordinates();

			MoveStaticObjectIfNeeded(center);
			// UndoInternal returns to its caller at this await, so the scene view, layer
			// visibility and the refresh are restored about 300 ms later.
			await System.Threading.Tasks.Task.Delay(300);
			new RestoreSceneViewCommand().Execute(null);
			RestoreLayersVisibility(layerVisibleState);
			IoC.Scene.Refresh();
		}
	}
}
