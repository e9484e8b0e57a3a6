/*
 * Shell commands for the emergency plan category, each working either on the position selected in
 * the ribbon or on ribs selected in the scene. Delete commands ask for confirmation, gather one
 * removal sub-command per matching record into a ContainerCommand, execute it and then register
 * it. Select commands instead install an interactive algorithm as IoC.Algorithm.Current, some
 * after registering and enabling a display mode for not passable ribs, and leave the picking to
 * that algorithm. Base Execute is reached only when the work goes ahead; a missing position, a
 * declined prompt or a failed search return before it. AutoSelectEscapewaysCommand hands over to
 * SelectEscapewaysCommand after a successful automatic search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fluent;
using BRASAREX.WelmeRen.Common;
using System.Windows.Input;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
  /// <summary>
  /// Removes every rescue route of the position currently selected in the ribbon, after asking the
  /// user.
  /// </summary>
  class RemoveRescueRoutesCommand : ShellCommandBase
  {
    /// <summary>
    /// Fixed identifier returned by Id; DefaultShortcuts puts the same value into ShellCommandId so
    /// the shortcut is bound to this command.
    /// </summary>
    public static readonly Guid IdValue = new Guid("23ce1fcb-70cc-4ebd-95ba-3d049f53b028");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ?
      "Delete the hazard's rescue routes" : "Удаление путей подхода спасателей у позиции";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    /// <summary>
    /// CanExecute only checks that a position is selected; Execute reads the selection again
    /// instead of relying on this check.
    /// </summary>
    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      // Returning here also skips base.Execute, so nothing further happens for an empty selection.
      if (position == null)
        return;
      
      var caption = IoC.LanguageIsEnglish ? "Delete all rescue routes?" : "Удалить все пути подхода спасателей у позиции?";
      // Any answer other than Yes, including closing the dialog, cancels without changes.
      if (IoC.MessageBox.ShowAskMessage(caption) != MessageBoxResult.Yes)
        return;
      
      var command = new ContainerCommand();
      // One removal per route record, keyed by position, rib and rescue party, so a rib used by
      // two parties yields two sub-commands; with no routes the container stays empty but is still
      // executed and registered.
      foreach (var r in PositionProperties.RescueRoutes(position))
        command.Add(new RemoveRescueRouteCommand(r.Position, r.RibId, r.RescuePartyId));

      // The container is executed first and only then registered.
      command.Execute();
      command.Register();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.W, SecondKey = Key.D };
    }
  }

  /// <summary>
  /// Removes the hazard's location, that is every rib listed in PositionProperties.Ribs for the
  /// selected position, after confirmation.
  /// </summary>
  class RemovePositionLocationCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("0750dae3-2ed8-448e-916e-8157fd437625");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Delete the hazard's location" : "Удаление места действия у позиции";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;
      
      var caption = IoC.LanguageIsEnglish ? "Delete the hazard's location?" : "Удалить место действия позиции?";
      if (IoC.MessageBox.ShowAskMessage(caption) != MessageBoxResult.Yes)
        return;

      var command = new ContainerCommand();
      // Each (position, rib) pair becomes its own RemovePositionRibCommand inside the one
      // container.
      foreach (var r in PositionProperties.Ribs(position))
        command.Add(new RemovePositionRibCommand(r.Position, r.RibId));

      command.Execute();
      command.Register();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.Z, SecondKey = Key.D };
    }
  }

  /// <summary>
  /// Runs an automatic escapeway search for the selected position with settings taken from a form,
  /// then switches to manual escapeway selection.
  /// </summary>
  class AutoSelectEscapewaysCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("7d306f23-54e6-4e6a-8f7f-bf5af0d02ac9");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ?
      "Autoselect an escapeway" : "Автоматическая прокладка эвакуационного выхода";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;
      
      // The search and base.Execute run inside the callback given to ShowForm, not in Execute
      // itself.
      AutomaticEscapewaysForm.ShowForm(position, form =>
      {
        // Closing the form without OK, or without choosing an end rib, leaves the scene untouched.
        if (!form.ButtonOkWasClicked || form.SelectedEndRib == null)
          return;

        // The task starts at the position and ends at the rib picked in the form; each option
        // below is copied from the form before Select runs.
        var task = new AutomaticEscapeRibSelectionTask(position, form.SelectedEndRib);

        task.BypassNotPassableRibs = form.BypassNotPassableRibs;
        task.BypassRibsWithSmoke = form.BypassRibsWithSmoke;
        task.DeletePrevious = form.DeletePreviousEscapeRibs;
        task.ReserveEscapeways = form.SelectEmergencyEscape;
        task.SelectedVentMode = form.SelectedVentMode;

        // Every rib in the scene is un-highlighted, has its reserve-escapeway display turned off
        // and is re-rendered; ToList takes a snapshot first. This reset happens before the search,
        // so it stays in effect even when the search fails.
        IoC.Scene.Ribs().ToList().ForEach(rib =>
        {
          rib.IsHighlighted = false;
          RibProperties.SetReserveEscapewayAlwaysShown(rib, false);
          rib.Render();
        });

        // When Select reports false, the user gets a message suggesting other settings or another
        // exit point, and base.Execute is skipped.
        if (!task.Select())
        {
          var caption = IoC.LanguageIsEnglish ? "It is impossible to add an escapeway. Please, try to change the algorithm's settings or select another exit point." :
            "Проложить эвакуационный выход не удалось. Попробуйте поменять наcтройки работы алгоритма поиска или место выхода.";
          IoC.MessageBox.ShowMessage(caption);
          return;
        }
        // On success the manual selection command is started with null args; it reads the ribbon
        // selection again and installs SelectEscapewaysAlgorithm for that position.
        new SelectEscapewaysCommand().Execute(null);
        base.Execute(args);
      });
    }

    /// <summary>
    /// Unlike the other commands here, this one is not auto-repeatable.
    /// </summary>
    public override bool CanBeAutoRepeated => false;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.E, SecondKey = Key.A };
    }
  }

  /// <summary>
  /// Starts interactive selection of escapeways for the selected position.
  /// </summary>
  class SelectEscapewaysCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("ce712b67-8b5e-4c83-8227-f4fac646b06c");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Select escapeways" : "Задание эвакуационных выходов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;

      // A new display mode instance is created and registered on every run, then enabled through
      // the static ModeId.
      var displayMode = new DisplayNotPassableRibsMode();
      IoC.Scene.RegisterDisplayMode(displayMode);
      IoC.Scene.EnableDisplayMode(DisplayNotPassableRibsMode.ModeId);

      // Replacing IoC.Algorithm.Current hands further user input to the selection algorithm.
      IoC.Algorithm.Current = new SelectEscapewaysAlgorithm(position);

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { FirstKey = Key.F4, ShellCommandId = IdValue };
      yield return new KeyboardShortcut() { FirstKey = Key.P, SecondKey = Key.E, ShellCommandId = IdValue };
    }
  }

  /// <summary>
  /// Starts interactive selection of rescue routes for the selected position.
  /// </summary>
  class SelectRescueRoutesCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("e5dea7c7-5071-4b19-99de-dc0ebe7808fd");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Select rescue routes" : "Задание путей подхода спасателей";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;
      
      var displayMode = new DisplayNotPassableRibsMode();
      IoC.Scene.RegisterDisplayMode(displayMode);
      // Unlike the escapeway commands, the mode is enabled through the instance's Id rather than
      // the static ModeId.
      IoC.Scene.EnableDisplayMode(displayMode.Id);

      IoC.Algorithm.Current = new SelectRescueRoutesAlgorithm(position);

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.P, SecondKey = Key.W };
    }
  }

  /// <summary>
  /// Starts interactive selection of the ribs that form the hazard's location; no display mode is
  /// switched on.
  /// </summary>
  class SelectPositionLocationCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("aa7b04c5-8c59-4530-9543-bf17cc48cf40");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ?
      "Select the hazard's location" : "Задание места действия позиции";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;

      // The second argument is passed as true.
      IoC.Algorithm.Current = new SelectPositionRibsAlgorithm(position, true);

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { FirstKey = Key.F3, ShellCommandId = IdValue };
      yield return new KeyboardShortcut() { FirstKey = Key.P, SecondKey = Key.Z, ShellCommandId = IdValue };
    }
  }

  /// <summary>
  /// Same steps as SelectEscapewaysCommand except that true is passed to the algorithm; it declares
  /// no default shortcuts.
  /// </summary>
  class SelectReserveEscapewaysCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("8d7e7641-81ba-49d6-a7e6-fe400d6d7edc");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Select reserve escapeways" : "Задание запасных эвакуационных выходов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    public override bool CanExecute(object args) => RibbonPositionTabVM.SelectedPosition() != null;

    public override void Execute(object args)
    {
      var position = RibbonPositionTabVM.SelectedPosition();
      if (position == null)
        return;
      
      var displayMode = new DisplayNotPassableRibsMode();
      IoC.Scene.RegisterDisplayMode(displayMode);
      IoC.Scene.EnableDisplayMode(DisplayNotPassableRibsMode.ModeId);

      IoC.Algorithm.Current = new SelectEscapewaysAlgorithm(position, true);

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;
  }

  /// <summary>
  /// Removes each selected rib from the escapeways of every position in the scene; no position
  /// needs to be selected in the ribbon.
  /// </summary>
  class DeleteAllEscapewaysCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("038af488-ae9f-4619-8aa8-d3830eb0a17a");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Delete the airway from escapeways" : "Удаление выработки из эвакуационных выходов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    /// <summary>
    /// Evaluated again on every access, so CanExecute and Execute each see the current scene
    /// selection.
    /// </summary>
    private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

    /// <summary>
    /// Enabled as soon as at least one rib is selected.
    /// </summary>
    public override bool CanExecute(object args) => SelectedRibs.Any();

    public override void Execute(object args)
    {
      var caption = IoC.LanguageIsEnglish ? "Delete the airway from all escapeways?" : "Удалить выработку из всех эвакуационных выходов?";
      if (IoC.MessageBox.ShowAskMessage(caption) != MessageBoxResult.Yes)
        return;

      // Only nodes with Position.CodeValue are searched, so PositionCopy nodes keep their
      // escapeways; ToList keeps the scene from being queried once per rib.
      var positions = IoC.Scene.Nodes(Position.CodeValue).ToList();

      var command = new ContainerCommand();
      // For 2 selected ribs and 3 positions, where rib A appears in the escapeways of positions 1
      // and 3, this adds two RemoveEscapewayCommands for A and none for a rib that is in no
      // escapeway.
      foreach (var rib in SelectedRibs)
        for (var i = 0; i < positions.Count; i++)
          foreach (var e in PositionProperties.Escapeways(positions[i]).Where(e => e.RibId == rib.Id))
            command.Add(new RemoveEscapewayCommand(e));

      command.Execute();
      command.Register();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.E, SecondKey = Key.D };
    }
  }

  /// <summary>
  /// Removes each selected rib from the location of every position in the scene.
  /// </summary>
  class DeleteAllPositionRibsCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("9e98515c-5864-4ffc-a4b1-c7cb37a0e3c5");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Delete the airway from hazards' locations" : "Удаление выработки из мест действия позиций";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

    public override bool CanExecute(object args) => SelectedRibs.Any();

    public override void Execute(object args)
    {
      var caption = IoC.LanguageIsEnglish ? "Delete the airways from hazards' locations?" :
        "Удалить выработку из мест действия позиций?";
      if (IoC.MessageBox.ShowAskMessage(caption) != MessageBoxResult.Yes)
        return;

      // As in the escapeway variant, only nodes with Position.CodeValue are visited.
      var positions = IoC.Scene.Nodes(Position.CodeValue).ToList();

      var command = new ContainerCommand();
      // Matches on rib id per position, so a rib shared by several locations is removed from all
      // of them in one container.
      foreach (var rib in SelectedRibs)
        for (var i = 0; i < positions.Count; i++)
          foreach (var c in PositionProperties.Ribs(positions[i]).Where(c => c.RibId == rib.Id))
            command.Add(new RemovePositionRibCommand(c.Position, c.RibId));

      command.Execute();
      command.Register();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.Z, SecondKey = Key.D };
    }
  }

  /// <summary>
  /// Removes each selected rib from the rescue routes of every position in the scene, whichever
  /// rescue party the route belongs to.
  /// </summary>
  class DeleteAllRescueRoutesCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("502d5ef0-19b7-4f5d-9bb3-194f4d454938");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ?
      "Delete the airway from rescue routes" : "Удаление выработки из путей подхода спасателей";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

    public override bool CanExecute(object args) => SelectedRibs.Any();

    public override void Execute(object args)
    {
      var caption = IoC.LanguageIsEnglish ? "Delete the airway from all rescue routes?" : "Удалить выработку из всех путей подхода спасателей'?";
      if (IoC.MessageBox.ShowAskMessage(caption) != MessageBoxResult.Yes)
        return;

      var positions = IoC.Scene.Nodes(Position.CodeValue).ToList();

      var command = new ContainerCommand();
      // A rib in routes of two parties of one position gives two RemoveRescueRouteCommands, one
      // per party id.
      foreach (var rib in SelectedRibs)
        for (var i = 0; i < positions.Count; i++)
          foreach (var r in PositionProperties.RescueRoutes(positions[i]).Where(r => r.RibId == rib.Id))
            command.Add(new RemoveRescueRouteCommand(r.Position, r.RibId, r.RescuePartyId));

      command.Execute();
      command.Register();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue, FirstKey = Key.W, SecondKey = Key.D };
    }
  }

  /// <summary>
  /// Adds the selected ribs as regular escapeways to a position node the user picks afterwards in
  /// the scene.
  /// </summary>
  class SelectEscapewaysPositionCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("789ac79b-52fc-4d57-82bc-1ef8cd9b7117");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? 
      "Add airways to the hazard's escapeway" : "Добавление выработок к эвакуационному выходу позиции"; 

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

    private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

    public override bool CanExecute(object args) => SelectedRibs.Any();

    public override void Execute(object args)
    {
      // The ribs are copied now, so the list used in the callback is the selection at Execute
      // time, not whatever is selected when the node is picked.
      var ribs = SelectedRibs.ToList();

      // The selector accepts both positions and position copies, unlike the delete commands, which
      // only visit positions.
      var selectAlgorithm = new SelectNodeAlgorithm()
      {
        NodeSelector = node => node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue
      };
      // Runs both when the pick is finished and when it is cancelled, so cancellation has to be
      // checked first.
      selectAlgorithm.FinishedOrCancelled += (o, e) =>
      {
        if (selectAlgorithm.IsCancelled)
          return;

        var node = selectAlgorithm.SelectedNode;
        // Finishing without a node adds nothing.
        if (node == null)
          return;

        var command = new ContainerCommand();
        for (var i = 0; i < ribs.Count; i++)
          command.Add(new AddEscapewayCommand(node, ribs[i]) { ReserveEscapeway = false });

        // Execute returns the container, which lets Register be chained onto it.
        command.Execute().Register();
      };

      // Installing the algorithm starts the pick; base.Execute below runs at once, before any node
      // has been chosen.
      IoC.Algorithm.Current = selectAlgorithm;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => true;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { FirstKey = Key.F4, ShellCommandId = IdValue };
      yield return new KeyboardShortcut() { FirstKey = Key.P, SecondKey = Key.E, ShellCommandId = IdValue };
    }
  }
}
