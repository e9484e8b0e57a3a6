/*
 * Sets the geolocation's ground rotation angle, the north direction, as an undoable projection
 * command. When TransformRibs is on, physical coordinates are saved before the angle changes and
 * restored after it, and the scene view is rebuilt. Layers are hidden during the change and their
 * visibility is restored at the end. With needSave, the new angle is also sent as projection
 * settings.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

namespace BRASAREX.SchemaEditor
{
  internal class SetNorthCommand : SetProjectionCommand
  {
    private readonly bool _needSave;

    public double NewAngle { get; }
    public double OldAngle { get; private set; }

    public override string DisplayName => IoC.LanguageIsEnglish ? "Setting the north direction" : "Задание направления на север";

    public SetNorthCommand( double northAngle, bool needSave = false )
    {
      _needSave = needSave;
      NewAngle = northAngle;
    }

    protected override bool ExecuteInternal()
    {
      if ( IoC.Geolocation == null )
        return false;
      var hiddenLayers = HideLayersVisibilityAndSaveState();
      if ( TransformRibs )
      {
        SaveIndicatorsLocations();
        // Saved before the angle changes so they can be reapplied under the new rotation.
        SavePhysicalCoordinates();
      }
      OldAngle = IoC.Geolocation.GroundRotationAngle;
      IoC.Geolocation.GroundRotationAngle = NewAngle;

      if ( TransformRibs )
        RestorePhysicalCoordinates();
      if ( _needSave )
      {
        // Only the angle is sent; every other setting in the message is null.
        IoC.MessageMediator.Send( new ApplyProjectionSettingsMessage( null, NewAngle, null, null, null, null ) );
      }
      RestoreLayersVisibility( hiddenLayers );
      RefreshSchema();
      return true;
    }

    private void RefreshSchema()
    {
      if ( TransformRibs )
      {
        new RestoreSceneViewCommand().Execute( null );
        IoC.Scene.Refresh();
      }
    }

    protected override void UndoInternal()
    {
      if ( IoC.Geolocation == null )
        return;
      if ( TransformRibs ) 
      {
        // Undo mirrors execute: coordinates are saved before the old angle is put back and
        // restored after it, and the indicator locations saved during execute are restored. Layers
        // are not hidden here.
        SavePhysicalCoordinates();
        RestoreIndicatorsLocations();
      }
      IoC.Geolocation.GroundRotationAngle = OldAngle;
      if ( TransformRibs )
        RestorePhysicalCoordinates();
      RefreshSchema();
    }
  }
}
