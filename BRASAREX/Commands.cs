/*
 * Defines the shell commands behind view actions: highlight-mode toggles, background images,
 * schema areas (view frames), layer visibility, side panels and scale. Each command exposes a
 * fixed Guid identity, a display name chosen at read time from IoC.LanguageIsEnglish, and a
 * localized category text. Execute works on shared singletons (ViewModePanelVM.Default, IoC.Scene,
 * IoC.Navigator, IoC.Shell, IoC.Algorithm.Current), and when it does not return early it calls
 * base.Execute as its last step. Some commands only install a new algorithm as
 * IoC.Algorithm.Current and leave the real work to it. Several supply default keyboard shortcuts,
 * mostly two-key sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Microsoft.Win32;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

namespace BRASAREX
{
  // command for switching the highlighting of parallel segments
  class TurnParallelSegmentsModeOnOffCommand : ShellCommandBase
  {
    /// <summary>
    /// The Guid is a constant, so the command keeps the same identity on every run, and the default
    /// shortcut below points at it through ShellCommandId.
    /// </summary>
    public static readonly Guid IdValue = new Guid("{3D357103-6535-4E9C-8960-240D6DAFEF67}");

    public override Guid Id => IdValue;

    /// <summary>
    /// The language flag is read each time the property is read, so the name follows the current UI
    /// language rather than the language active when the command was created.
    /// </summary>
    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable/disable the highlighting of parallel segments" :
                                                                  "Включение/отключение режима подсветки параллельных сегментов";

    /// <summary>
    /// The first five toggle commands take their category text from the schema id, while the
    /// remaining commands use the view id.
    /// </summary>
    public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);
    

    /// <summary>
    /// The command stores no state of its own; it reads and negates the flag on the shared
    /// view-mode panel model, so it always flips whatever that panel currently shows.
    /// </summary>
    public override void Execute(object args) 
    {
      ViewModePanelVM.Default.ParallelSegmentsModeIsEnabled = !ViewModePanelVM.Default.ParallelSegmentsModeIsEnabled;
      
      // The base call comes after the flag change, so whatever the base class does on execution
      // sees the new value.
      base.Execute(args);
    }

    /// <summary>
    /// The command reports that it is not auto-repeated; for a toggle, a second run would just flip
    /// the mode back.
    /// </summary>
    public override bool CanBeAutoRepeated => false;
  }
  
  // command for switching the highlighting of perpendicular segments
  class TurnSharedNormalsModeOnOffCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{E75525AB-744A-4D9A-986F-394F72FC860B}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable/disable the highlighting of perpendicular segments" : "Включение/отключение режима подсветки перпендикулярных сегментов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);


    public override void Execute(object args) 
    {
      // Same read-and-negate pattern as the parallel-segments toggle, but on the shared-normals
      // flag.
      ViewModePanelVM.Default.SharedNormalsModeIsEnabled = !ViewModePanelVM.Default.SharedNormalsModeIsEnabled;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }
  
  // command for switching the highlighting of segment extensions
  class TurnSharedSegmentsModeOnOffCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{80E14F7D-38F6-4C6F-A565-A4D8A73658A5}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable/disable the highlighting of segment extensions" : "Включение/отключение режима подсветки продолжений сегментов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);


    public override void Execute(object args)
    {
      // Flips the shared-segments flag on the same singleton panel model, so the panel and this
      // command cannot disagree.
      ViewModePanelVM.Default.SharedSegmentsModeIsEnabled = !ViewModePanelVM.Default.SharedSegmentsModeIsEnabled;
      
      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }
  
  // command for switching the Ortho mode
  class TurnOrthoModeOnOffCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{d9526c21-402b-4613-a6c6-d55763321e92}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable/disable the Ortho mode" : "Включение/отключение режима Орто";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);
    

    public override void Execute(object args)
    {
      // The Ortho flag lives on the same shared panel model, so pressing F8 and clicking the panel
      // control change one value.
      ViewModePanelVM.Default.OrthoModeIsEnabled = !ViewModePanelVM.Default.OrthoModeIsEnabled;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
    
    /// <summary>
    /// The shortcut is a single key: only FirstKey is set, with no second key and no modifier.
    /// </summary>
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
    yield return new KeyboardShortcut() { ShellCommandId = IdValue,
    FirstKey = Key.F8 };
    }
  }
  
  // command for switching the highlighting of verticals and horizontals
  class TurnVerticalsHorizontalsModeOnOffCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{b6393816-8e0d-409e-b114-483e8288c627}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable/disable the highlighting of common verticals and horizontals" : "Включение/отключение режима подсветки вертикалей и горизонталей";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);


    public override void Execute(object args)
    {
      // Flips the verticals/horizontals flag on the shared panel model, like the other toggle
      // commands.
      ViewModePanelVM.Default.VerticalsHorizontalsModeIsEnabled = !ViewModePanelVM.Default.VerticalsHorizontalsModeIsEnabled;
      
      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }

  // command for adding background image
  class AddBackgroundCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{f6431032-f32e-4b3b-99f0-a321abb33f1b}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Add a background image" : "Добавление фонового изображения";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // The args value is an optional file path; a non-string argument becomes null, and a null or
      // empty path later opens a file dialog.
      string path = args as string;

      IDataProvider dataProvider = IoC.Shell.DataProvider;

      // Background images are stored as imported documents, so the data provider must be able to
      // import them; a file-based provider that cannot yet import is offered a save first.
      if (!dataProvider.CanImportDocuments)
      {
        if (dataProvider is IFileDataProvider fileDataProvider)
        {
          string msg = IoC.LanguageIsEnglish ?
                              "You need to save the schema to some file in order to be able to add a background image. Do you want to save the schema now?" :
                              "Чтобы иметь возможность добавить фоновое изображение, нужно предварительно сохранить сеть. Выполнить сохранение сейчас?";

          // Any answer other than Yes cancels the command without saving, and base.Execute is
          // skipped.
          if (IoC.MessageBox.ShowAskMessage(msg, false) != MessageBoxResult.Yes)
          {
            return;
          }

          fileDataProvider.Save();

          // Import ability is checked again after saving, because the save may leave it unchanged;
          // in that case the command stops silently.
          if (!dataProvider.CanImportDocuments)
          {
            return;
          }
        }
      }

      if (string.IsNullOrEmpty(path))
      {
        // Two filter entries: JPG and PNG images first, then all files.
        string filter = IoC.LanguageIsEnglish ? "Images|*.jpg;*.png|All files|*.*" : "Картинки|*.jpg;*.png|Все файлы|*.*";

        var dialog = new OpenFileDialog() { Filter = filter, FilterIndex = 0 };

        // ShowDialog returns a nullable bool, so comparing it with true treats both false and null
        // as a cancelled dialog.
        if (dialog.ShowDialog() != true)
        {
          return;
        }

        path = dialog.FileName;
      }

      // The command does not place the image itself; it passes the chosen path to the algorithm,
      // which takes over once it is made current.
      var algorithm = new AddBackgroundAlgorithm(path);

      IoC.Algorithm.Current = algorithm;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }

  
  // command for starting an algorithm that creates a new view frame
  class AddViewFrameCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{2c0ab6f2-372a-4f4a-a073-273f1eb8943e}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Create a new area" : "Добавление участка схемы";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      var algorithm = new AddViewFrameAlgorithm();

      // Whether the algorithm finishes or is cancelled, the ribbon's frame list is rebuilt, so a
      // new area appears there and the order indices used by OpenViewFrameCommand include it.
      algorithm.FinishedOrCancelled += (o, e) => { RibbonViewTabVM.Default.PopulateViewFrames(); };

      IoC.Algorithm.Current = algorithm;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // Two-key sequence A then N; A is also the first key for the area commands, so A then 0
      // shows the full schema and A then 1 to 9 open areas.
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.A,
                                            SecondKey = Key.N};
    }
  }
  
    // command for clearing scene background
  class ClearSceneBackgroundCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{5F0005BE-3026-4C69-BC21-8DA8F711A47C}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Delete all background images" : "Удаление всех фоновых изображений";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // With no background images the command returns early, and base.Execute is not called.
      if(!IoC.Scene.BackgroundImages.Any())
      {
        return;
      }

      // Each image's backing document is deleted through its own data provider before the scene
      // list is cleared, because the loop needs the scene entries to reach those documents.
      foreach (var backgroundImage in IoC.Scene.BackgroundImages)
      {
        var doc = backgroundImage.Document();
        doc.DataProvider.DeleteDocument(doc.Id);
      }
      
      // Only after all documents are deleted is the scene's background list emptied.
      IoC.Scene.ClearBackgrounds();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }
  
  // command for displaying all schema (instead of a specific area)
  class DisplayFullSchemaCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{28552df7-9a53-44de-88ec-679543126ee2}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Turn off displaying areas" : "Отображение всей схемы вместо отдельного участка";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // Removing the area restriction has no visible effect until the scene is refreshed on the
      // next line.
      IoC.Scene.UnsetVisibleArea();
      IoC.Scene.Refresh();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // A then 0, next to the A then 1 to 9 shortcuts that open single areas.
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.A,
                                            SecondKey = Key.D0 };
    }
  }

  // command for displaying/hiding background
  class DisplayHideAllBackgroundsCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{AFF3B46A-A2F6-4A4E-86AF-DB05464EA60F}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Display or hide the background" : "Скрытие/отображение всех фоновых изображений";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // Toggles the background display mode by its mode id: if it is enabled it is turned off,
      // otherwise it is turned on.
      if (IoC.Scene.HasDisplayModeEnabled(DisplayBackgroundMode.ModeId))
      {
        IoC.Scene.DisableDisplayMode(DisplayBackgroundMode.ModeId);
      }
      else
      {
        IoC.Scene.EnableDisplayMode(DisplayBackgroundMode.ModeId);
      }

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }

  // command for displaying/hiding all layers
  class DisplayHideAllLayersCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{97c30172-8203-4d41-aeb0-3f275f9d7ab8}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Display or hide all layers" : "Скрытие/отображение всех слоев";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // The first layer decides the new state for every layer; for example, with visibilities
      // true, false, true the first is visible, so all three become hidden. With no layers the
      // command returns without calling base.Execute.
      var firstLayer = IoC.Scene.Layers.FirstOrDefault();

      if (firstLayer == null)
      {
        return;
      }

      bool visible = !firstLayer.IsVisibleOnSchema;

      foreach (var layer in IoC.Scene.Layers)
      {
        layer.IsVisibleOnSchema = visible;
        // A change is raised for each layer so that observers of that layer update; the scene is
        // redrawn only once, after the loop.
        IoC.Scene.RaiseVisualObjectChanged(layer);
      }

      IoC.Scene.Refresh();

      // The ribbon's layer visibility display is updated so it matches the new per-layer flags.
      RibbonViewTabVM.Default.UpdateLayersVisibility();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
    
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.L,
                                            SecondKey = Key.D0 };
    }
  }
  
  // command for enabling the background image editing algorithm
  class EnableBackgroundEditMode : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{139C136F-765F-4873-BCFB-4FCDB84AE676}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable editing of the schema backround" :
                                                                  "Включение режима редактирования фоновых изображений";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // Edit mode starts only when at least one background image exists; otherwise nothing happens
      // and base.Execute is skipped.
      if (!IoC.Scene.BackgroundImages.Any())
      {
        return;
      }

      IoC.Algorithm.Current = new BackgroundEditAlgorithm();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }
  
  // command for enabling a panning algorithm (the one that reacts on a mouse while holding on space)
  class EnableScenePanningCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{C9427E50-CE4F-4618-B44C-4F9F8B5BFCBD}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Enable the schema panning" : "Включение режима перемещения схемы";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // Panning is handed to a new pan algorithm installed as the current algorithm; this command
      // does not move the view itself.
      IoC.Algorithm.Current = new PanAlgorithm();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
    
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // The shortcut is Space pressed twice as a two-key sequence.
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.Space,
                                            SecondKey = Key.Space };
    }
  }

  
  // command for opening the document panel
  class OpenDocumentPanelCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{70B21513-BF13-4305-A19A-78BED1C9C18E}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Open the document list" : "Открытие панели со списком документов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      var shell = IoC.Shell;
      // The panel container is made visible before the document panel is selected in it.
      shell.PanelContainerIsVisible = true;
      shell.PanelContainer.SetCurrentPanel(BRASAREX.DocumentPanel.IdValue);

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
    
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.D,
                                            SecondKey = Key.D };
    }
  }

  // command for opening the mine sections panel
  class OpenMineSectionsPanelCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{2546AF87-D12F-469D-8D7F-B223200722CE}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Open the mine section panel" : "Открытие панели с участками рудника";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      var shell = IoC.Shell;
      shell.PanelContainerIsVisible = true;
      // Same sequence as the document panel: show the container, then select the mine section
      // panel by its id.
      shell.PanelContainer.SetCurrentPanel(BRASAREX.MineSectionPanel.IdValue);

      base.Execute(args);
    }
    
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.M,
                                            SecondKey = Key.M };
    }

    public override bool CanBeAutoRepeated => false;
  }
  
  // command for opening the search panel
  class OpenSearchPanelCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{11DD1DD2-2F75-4F73-8525-59830AEFABB2}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Open the search panel" : "Открытие панели поиска объектов на схеме";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      var shell = IoC.Shell;
      shell.PanelContainerIsVisible = true;
      // Selects the text search panel in the container, which has just been made visible.
      shell.PanelContainer.SetCurrentPanel(TextSearchPanel.IdValue);
      
      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
    
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // Ctrl+F, a single key with the Control modifier.
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.F,
                                            HasControlModifier = true };
    }
  }

  // command for viewing a view frame with a given order index
  class OpenViewFrameCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{0139E204-DCE8-45A0-BD6C-9FFCDE5EABB2}");

    /// <summary>
    /// Negative indices are rejected here, but no upper bound is set; an index past the current
    /// frame count is handled in Execute.
    /// </summary>
    public OpenViewFrameCommand(int viewFrameOrderIndex)
    {
      if (viewFrameOrderIndex < 0)
      {
        throw new ArgumentOutOfRangeException(nameof(viewFrameOrderIndex));
      }

      ViewFrameOrderIndex = viewFrameOrderIndex;
    }

    public int ViewFrameOrderIndex { get; private set; }

    /// <summary>
    /// Each index gets its own Id, derived from the index and the shared IdValue, so several
    /// instances of this command can be registered side by side.
    /// </summary>
    public override Guid Id => Conversions.GuidFromInt(ViewFrameOrderIndex, IdValue);

    /// <summary>
    /// The shown number is one-based: index 0 displays as area No. 1.
    /// </summary>
    public override string DisplayName => string.Format(IoC.LanguageIsEnglish ? "Show area No. {0}" : "Просмотр {0} участка на схеме", ViewFrameOrderIndex + 1);

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // Frames are taken in the order of the ribbon's list, so the order index refers to the
      // position in that list.
      var frames = RibbonViewTabVM.Default.ViewFrames.Select(v => v.ViewFrame).ToList();

      // An index past the end is ignored silently; for example, index 4 with three frames returns
      // without calling base.Execute.
      if (ViewFrameOrderIndex >= frames.Count())
      {
        return;
      }

      var newFrame = frames.ElementAt(ViewFrameOrderIndex);

      // Frames with a projection type other than None first remove the current area restriction
      // and then send their stored projection angles and distortions as a message.
      if (newFrame.ProjectionType != (int)ProjectionTypes.None)
      {
        IoC.Scene.UnsetVisibleArea();

        // Only the Parallel value stays Parallel; any other stored value that is not None is sent
        // as Oblique.
        ProjectionTypes projectionType = newFrame.ProjectionType == (int)ProjectionTypes.Parallel ? ProjectionTypes.Parallel
                                                                                                   : ProjectionTypes.Oblique;

        IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(projectionType,
                                                                    newFrame.GroundRotationAngle,
                                                                    newFrame.OYAngle,
                                                                    newFrame.OYDistortion,
                                                                    newFrame.OverheadAngle,
                                                                    newFrame.OZDistortion));
      }

      // The frame rectangle is converted to screen scale and used as the navigator viewport, and
      // then the visible area is limited to the original frame.
      var rect = IoC.Scene.ScaleToScreenSize(newFrame.Frame);

      IoC.Navigator.Viewport = rect;

      IoC.Scene.SetVisibleArea(newFrame.Frame);
      IoC.Scene.Refresh();

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // A list is built instead of using yield so that the switch can add zero or one shortcut.
      var result = new List<KeyboardShortcut>();

      var shortcut = new KeyboardShortcut() { ShellCommandId = Id,
                                              FirstKey = Key.A};

      // Indices 0 to 8 map to A followed by digit keys 1 to 9; index 9 and above get no default
      // shortcut, and an empty list is returned.
      switch (ViewFrameOrderIndex)
      {
        case 0:
          shortcut.SecondKey = Key.D1;
          result.Add(shortcut);
          break;
        case 1:
          shortcut.SecondKey = Key.D2;
          result.Add(shortcut);
          break;
        case 2:
          shortcut.SecondKey = Key.D3;
          result.Add(shortcut);
          break;
        case 3:
          shortcut.SecondKey = Key.D4;
          result.Add(shortcut);
          break;
        case 4:
          shortcut.SecondKey = Key.D5;
          result.Add(shortcut);
          break;
        case 5:
          shortcut.SecondKey = Key.D6;
          result.Add(shortcut);
          break;
        case 6:
          shortcut.SecondKey = Key.D7;
          result.Add(shortcut);
          break;
        case 7:
          shortcut.SecondKey = Key.D8;
          result.Add(shortcut);
          break;
        case 8:
          shortcut.SecondKey = Key.D9;
          result.Add(shortcut);
          break;
      }

      return result;
    }
  }


  // command for changing the scale to 100%
  class SetOneHundredPercentScaleCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("{facb35fb-0378-4801-acb4-6851eafa50ca}");

    public override Guid Id => IdValue;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Scale the schema to 100%" : "Задать масштаб схемы равным 100 процентов";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);
    

    public override void Execute(object args)
    {
      // A navigator scale of 1.0 is the 100% scale named in the command.
      IoC.Navigator.Scale = 1.0;

      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;

    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // Ctrl+0, a single key with the Control modifier.
      yield return new KeyboardShortcut() { ShellCommandId = IdValue,
                                            FirstKey = Key.D0,
                                            HasControlModifier = true };
    }
  }
}
