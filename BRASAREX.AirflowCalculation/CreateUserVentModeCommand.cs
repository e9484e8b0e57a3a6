/*
 * Creates a user ventilation mode through a dialog that lets the user edit a proposed name and
 * colour. On confirmation it records the current state with SaveCurrentQs and
 * SaveCurrentAirflowType, adds the mode to the ventilation mode service and raises the
 * modes-changed shell event. It then copies fields from a chosen parent mode.
 */
#region

using System;
using System.Linq;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class CreateUserVentModeCommand : ShellCommandBase
 {

  #region Fields

  public static readonly Guid IdValue = new Guid("18e5c810-b441-42e3-a5db-7432654c8452");

  private static readonly Guid VentModesChangedEventId = new Guid("266e0794-2221-4001-bae7-fb325a507404");

  #endregion

  #region Properties

  public override Guid Id => IdValue;

  public override string DisplayName =>
    IoC.LanguageIsEnglish ? "Adding a new ventilation mode" : "Добавление нового режима проветривания";

  public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

  #endregion

  #region Methods

  public override void Execute(object args)
  {
   var newVentForm = IoC.LanguageIsEnglish ? "Ventilation mode {0}" : "Режим проветривания {0}";
   // The proposed number is one more than the count of user modes, so with 2 of them it is
   // "Ventilation mode 3". It is not checked against existing names.
   var ventMode = new UserVentMode {DisplayName= string.Format(newVentForm, VentModeService.Default.VentModes.OfType<UserVentMode>().Count() +1)};

   var form = new VentModeForm(true)
              {
               VentModeDisplayName = ventMode.DisplayName,
               VentModeColor = ventMode.Color,
               Owner = IoC.Shell.OwnerForDialogs
              };
   // A cancelled dialog (false or null result) leaves the scene and the service untouched.
   if (!form.ShowDialog().GetValueOrDefault()) return;

   IoC.Scene.ClearSelection();

   ventMode.DisplayName = form.VentModeDisplayName;
   ventMode.Color = form.VentModeColor;

   ventMode.IsNewFormat = true;
   ventMode.SaveCurrentQs();
   ventMode.SaveCurrentAirflowType();

   VentModeService.Default.AddVentMode(ventMode);

   IoC.Shell.RaiseShellEvent(VentModesChangedEventId);
   // Copying runs only after AddVentMode, because the new mode is looked up by id in the service
   // list. Guid.Empty or the scene default as parent means no copy.
   if (form.ParentVentModeId != Guid.Empty && form.ParentVentModeId != IoC.Scene.DefaultVentMode)
   {
    var userDefaultModes = VentModeService.Default.VentModes.OfType<UserVentMode>().OrderBy(m => m.DisplayName).ToList();
    var parent = userDefaultModes.FirstOrDefault(v => v.Id == form.ParentVentModeId);
    var newVent = userDefaultModes.FirstOrDefault(v => v.Id == ventMode.Id);

    if (parent != null && newVent!=null)
     VentModeService.CopyVentModeFields(parent.Id, newVent.Id);
   }
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => false;

  #endregion
 }
}
