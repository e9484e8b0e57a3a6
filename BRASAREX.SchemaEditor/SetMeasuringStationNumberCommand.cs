/*
 * Undoable change of a rib item's measuring-station number, kept in the item's custom fields under
 * one fixed key. Execute saves the old value and writes the new one, undo puts the old value back,
 * and both raise the scene's change event and redraw the item.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class SetMeasuringStationNumberCommand : SceneCommandBase
  {
    public IRibItem RibItem { get; private set; }
    public string NewNumber { get; private set; }
    public string OldNumber { get; private set; }
    /// <summary>
    /// Key into CustomFields, shared by execute and undo.
    /// </summary>
    public const string StationNumberField = "VentJournal.StationNumber";
    public override string DisplayName => IoC.LanguageIsEnglish ? "Numbering the measuring station" : "Задание номера замерной станции";

    public SetMeasuringStationNumberCommand( IRibItem ribItem, string newNumber )
    {
      RibItem = ribItem ?? throw new ArgumentNullException( nameof( ribItem ) );
      NewNumber = newNumber ?? throw new ArgumentNullException( nameof( newNumber ) );
    }

    protected override bool ExecuteInternal()
    {
      // Captured at execute time, so undo restores the value that was present when the command
      // ran.
      OldNumber = RibItem.CustomFields[StationNumberField];
      RibItem.CustomFields[StationNumberField] = NewNumber;
      IoC.Scene.RaiseVisualObjectChanged( RibItem );
      RibItem.Render( false );
      return true;
    }

    protected override void UndoInternal()
    {
      RibItem.CustomFields[StationNumberField] = OldNumber;
      IoC.Scene.RaiseVisualObjectChanged( RibItem );
      RibItem.Render( false );
    }
  }
}
