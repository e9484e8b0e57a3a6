/*
 * Hosts the main shell window: it wires the window into the IoC container, builds the ribbon, left
 * panel container, status bar and notifications from registered plug-ins, and restores the saved
 * layout. WindowLoaded runs the start-up sequence in a fixed order, because later steps read state
 * set by earlier ones. For example, PopulatePanels goes through IoC.Shell, which is bound only
 * after the panel container exists. Keyboard input goes first to the active algorithm and then to
 * the shortcut service. Closing asks about unsaved changes and may install an update, and
 * WindowClosed persists window, panel, display and ribbon settings before ending the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Core;
using BRASAREX;
using Fluent;
using Color = System.Windows.Media.Color;
using DataObject = System.Windows.DataObject;
using DragDropEffects = System.Windows.DragDropEffects;
using MessageBox = System.Windows.MessageBox;
using UIHelpers = BRASAREX.WelmeRen.Common.UIHelpers;
using UserControl = System.Windows.Controls.UserControl;
using BRASAREX.Properties;

namespace BRASAREX
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	internal partial class MainWindow : ShellBase
	{
		/// <summary>
		/// Set in the constructor, so Instance is available before WindowLoaded binds it as the
		/// IShell.
		/// </summary>
		private static MainWindow _instance;
		private readonly Guid LayerPanelId = new Guid("618358cc-ebf5-4a58-a6aa-f89e0b42e667");
		private PanelContainer _leftPanel;
		private Ribbon _ribbon;
		/// <summary>
		/// Width the left panel returns to when shown again. 280 is used only until settings are
		/// read or the panel is hidden.
		/// </summary>
		private double _lastLeftColumnWidth = 280;
		/// <summary>
		/// Ids of ribbon tabs that were selected and are still remembered, so a contextual tab can
		/// be reselected when it reappears.
		/// </summary>
		private readonly List<Guid> _selectedTabIds = new List<Guid>();
		/// <summary>
		/// The title text without the appended application name.
		/// </summary>
		private string _windowTitle = string.Empty;
		/// <summary>
		/// Pixel width the left column collapses to while the panel container is hidden.
		/// </summary>
		private const double HiddenLeftPanelWidth = 35;

		public MainWindow()
		{
			_instance = this;
			InitializeComponent();
		}

		public static MainWindow Instance => _instance;

		private void WindowLoaded(object sender, RoutedEventArgs e)
		{
			Closing += OnWindowClosing;
			// The viewport must be assigned before the scene is cleared and the handlers run.
			IoC.Navigator.Viewport = IoC.Scene.ContentArea(true, false);
			// Must precede PopulatePanels, which reaches the panel container through IoC.Shell.
			IoC.Default.Bind<IShell>().ToConstant(Instance);
			CreatePanelContainer();
			IoC.Scene.Clear(true, true);
			// Activation handlers run in ascending OrderIndex, so a lower index runs earlier.
			foreach (var handler in IoC.Default.GetAll<IShellActivationHandler>().OrderBy(h => h.OrderIndex))
			{
				handler.Handle();
			}
			IoC.Scene.DisplayModes.ToList().ForEach(m => m.Initialize());
			DisplayModesService.Default.Restore();
			// Reads the display-setting templates. A null stored value is passed as an empty
			// string. WindowClosed writes this value back.
			XmlHelper.TryToReadFromString(DisplaySettingsService.StoredToOptions, ShellOptions.Default.DisplaySettingTemplates ?? "");
			_ribbon = ConfigureRibbon();
			CreateBackstageMenu(_ribbon);
			CreateStatusBar();
			CreateNotificationControl();
			ConfigureWindowSize();
			PopulatePanels();
			_ribbon.LoadState();

			// Auto-saving starts only when it is enabled in options and the schema editor module
			// is available.
			EnableDefaultStartupDisplayMode();
			if (AutoSavingOptions.Default.AutoSaveIsEnabled && ModuleAvailabilityService.Default.SchemaEditorIsEnabled())
			{
				AutoSavingService.Default.Run();
			}
			LoadUserShortcuts();
			IoC.PropertySections();
			CheckActivationEndDate();
			IoC.MessageMediator.Subscribe(Action, this);
			OpenDefaultFile();
			// The result is kept so OnWindowClosing can decide whether to install on exit.
			_updateIsDownloaded = UpdatingService.Default.TryToDownloadUpdate();
		}

		/// <summary>
		/// True when the update check at start downloaded an update; it is installed on closing.
		/// </summary>
		private bool _updateIsDownloaded;

		/// <summary>
		/// Runs after WindowClosing, so a cancelled close installs nothing. A changed update
		/// channel goes to the installer, which downloads the new version itself.
		/// </summary>
		public void OnWindowClosing(object sender, CancelEventArgs e)
		{
			if (IoC.NeedDownloadUpdate && !e.Cancel)
			{
				InstallerService.StartInstallerProcess(false);
			}
			else if (_updateIsDownloaded && !e.Cancel)
			{
				UpdatingService.Default.InstallUpdate();
			}
		}

		/// <summary>
		/// Handles mediator messages: only tab-index selection messages are acted on, and all
		/// others are ignored.
		/// </summary>
		private void Action(Message message)
		{
			if (message is SelectRibbonTabByIndexMessage msg)
			{
				_ribbon.SelectedTabIndex = msg.Index;
			}
		}

		private void CheckActivationEndDate()
		{
			var expDate = ActivationService.Default.ActivationEndDate;
			if (!expDate.HasValue)
			{
				return;
			}
			// Truncates toward zero and then adds one. For example, 2.5 days left gives (int)2.5 +
			// 1 = 3, and 60.5 days gives 61, which exceeds 60, so no notice is shown.
			var days = (int)(expDate.Value - DateTime.Now).TotalDays + 1;
			if (days > 60)
			{
				return;
			}
			var title = IoC.LanguageIsEnglish ? "Attention" : "Внимание";
			var message = IoC.LanguageIsEnglish
				? $"There remains {days} day(s) before the activation expires."
				: $"До окончания действия лицензии осталось {days} дней.";
			IoC.Notification.Notify(title, message);
		}

		private void LoadUserShortcuts()
		{
			// Without a registered shortcut service, user shortcuts are not loaded.
			var service = IoC.Default.TryGet<IKeyboardShortcutService>();
			if (service != null)
			{
				service.Refresh();
				// Built-in shortcuts are refreshed first, then user overrides are read over them,
				// then every existing tooltip and menu item is updated to show the new keys.
				XmlHelper.TryToReadFromString(service, ShellOptions.Default.ShortcutSettings);
				ShortcutScreenTip.UpdateAllCreatedScreenTips();
				ShortcutToolTip.UpdateAllCreatedScreenTips();
				ShortcutMenuItem.UpdateAllCreatedMenuItems();
			}
		}

		private Ribbon ConfigureRibbon()
		{
			var ribbon = new Ribbon();
			// Only tabs whose UI is a RibbonTabItem are added. Tag keeps the tab model so
			// UpdateContextualTabs and RibbonSelectedTabChanged can map the UI back to it.
			foreach (var tab in IoC.Default.GetAll<IRibbonTab>()
				.Where(i => i.UI is RibbonTabItem).OrderBy(i => i.OrderIndex))
			{
				tab.UI.Tag = tab;
				ribbon.Tabs.Add((RibbonTabItem)tab.UI);
			}
			// Contextual tabs are grouped by GroupName into one hidden group each. Tabs and groups
			// stay hidden until UpdateContextualTabs finds an applicable selection.
			foreach (var group in IoC.Default.GetAll<IContextualRibbonTab>()
				.Where(i => i.UI is RibbonTabItem).GroupBy(i => i.GroupName))
			{
				var groupItem = new RibbonContextualTabGroup
				{
					Header = group.Key,
					BorderBrush = IoC.RenderCache.SolidColorBrush(Colors.Blue, 1),
					Background = IoC.RenderCache.SolidColorBrush(Colors.Blue, 1),
					Visibility = Visibility.Hidden,
					MinWidth = 80
				};
				ribbon.ContextualGroups.Add(groupItem);
				foreach (var contextualTab in group.OrderBy(t => t.OrderIndex))
				{
					var uiTab = (RibbonTabItem)contextualTab.UI;
					uiTab.Tag = contextualTab;
					uiTab.Group = groupItem;
					uiTab.Visibility = Visibility.Hidden;
					ribbon.Tabs.Add(uiTab);
				}
			}
			IoC.Scene.SelectionChanged += (o, e) =>
			{
				// Contextual tab visibility is recomputed on idle after every scene selection
				// change.
				UIHelpers.InvokeOnIdle(() => UpdateContextualTabs(ribbon));
			};
			ribbon.SelectedTabChanged += RibbonSelectedTabChanged;
			_ribbonContainer.Content = ribbon;
			return ribbon;
		}

		private void CreatePanelContainer()
		{
			_leftPanel = new PanelContainer();
			_leftPanelContainer.Child = _leftPanel;
			// When the panel was closed, the saved width goes to _lastLeftColumnWidth so that
			// showing the panel later restores it. When open, the width is applied directly.
			ErrorHandler.TryReadSettings(() =>
			{
				var opts = Settings.Default;
				if (!opts.PanelContainerIsOpen)
				{
					PanelContainerIsVisible = false;
					_lastLeftColumnWidth = opts.PanelContainerWidth;
				}
				else
				{
					PanelContainerWidth = opts.PanelContainerWidth;
				}
			});
		}

		private void CreateStatusBar()
		{
			_statusBar.Content = new StatusBarControl();
		}

		private void CreateNotificationControl()
		{
			_notificationControl.Content = new NotificationControl();
		}

		/// <summary>
		/// Hides every group, and if nothing is selected it stops there. Otherwise each contextual
		/// tab is shown or hidden by IsApplicable, and its group is shown if any tab in it applies.
		/// An applicable tab whose id is remembered becomes the selected tab again.
		/// </summary>
		private void UpdateContextualTabs(Ribbon ribbon)
		{
			foreach (var ribbonContextualTabGroup in ribbon.ContextualGroups)
			{
				ribbonContextualTabGroup.Visibility = Visibility.Hidden;
			}
			if (IoC.Scene.LastSelected == null)
			{
				return;
			}
			foreach (var tab in ribbon.Tabs)
			{
				if (!(tab.Tag is IContextualRibbonTab contextualRibbon))
				{
					continue;
				}
				if (contextualRibbon.IsApplicable(IoC.Scene.LastSelected))
				{
					tab.Visibility = Visibility.Visible;
					if (tab.Group != null)
					{
						tab.Group.Visibility = Visibility.Visible;
					}
					if (_selectedTabIds.Contains(contextualRibbon.Id))
					{
						ribbon.SelectedTabItem = tab;
					}
				}
				else
				{
					tab.Visibility = Visibility.Hidden;
				}
			}
		}

		/// <summary>
		/// A deselected tab loses its id only while still visible. A contextual tab that loses
		/// selection because it was hidden keeps its id, so UpdateContextualTabs reselects it when
		/// it applies again.
		/// </summary>
		private void RibbonSelectedTabChanged(object sender, SelectionChangedEventArgs e)
		{
			foreach (var item in e.RemovedItems.OfType<RibbonTabItem>())
			{
				var tab = (IRibbonTab)item.Tag;
				if (item.Visibility == Visibility.Visible && _selectedTabIds.Contains(tab.Id))
				{
					_selectedTabIds.Remove(tab.Id);
				}
			}
			foreach (var item in e.AddedItems.OfType<RibbonTabItem>())
			{
				var tab = (IRibbonTab)item.Tag;
				if (!_selectedTabIds.Contains(tab.Id))
				{
					_selectedTabIds.Add(tab.Id);
				}
			}
		}

		private void CreateBackstageMenu(Ribbon ribbon)
		{
			ribbon.Menu = new Backstage { Content = new BackstageMenu() };
		}

		private void PopulatePanels()
		{
			var panels = IoC.Default.GetAll<IShellPanel>().Where(p => p.ContainerName == "LeftPanel")
				.OrderBy(p => p.OrderIndex);
			foreach (var item in panels)
			{
				PanelContainer.AddPanel(item);
			}
			// Makes the panel with LayerPanelId current once all left panels are added.
			IoC.Shell.PanelContainer.SetCurrentPanel(LayerPanelId);
		}

		private void ConfigureWindowSize()
		{
			ErrorHandler.TryReadSettings(() =>
			{
				var mainWindow = Settings.Default;
				Top = mainWindow.MainWindowTop;
				Left = mainWindow.MainWindowLeft;
				Width = mainWindow.MainWindowWidth;
				Height = mainWindow.MainWindowHeight;
				WindowState = mainWindow.MainWindowState;
			});
		}

		private void SaveWindowSize()
		{
			ErrorHandler.TrySaveSettings(() =>
			{
				var mainWindow = Settings.Default;
				mainWindow.MainWindowTop = Top;
				mainWindow.MainWindowLeft = Left;
				mainWindow.MainWindowWidth = Width;
				mainWindow.MainWindowHeight = Height;
				mainWindow.MainWindowState = WindowState;
				mainWindow.Save();
			});
		}

		private void SavePanelContainerSize()
		{
			ErrorHandler.TrySaveSettings(() =>
			{
				var mainWindow = Settings.Default;
				mainWindow.PanelContainerIsOpen = PanelContainerIsVisible;
				// While hidden, the column is at the collapsed width, so the remembered width is
				// saved instead.
				mainWindow.PanelContainerWidth = PanelContainerIsVisible ? PanelContainerWidth : _lastLeftColumnWidth;
				mainWindow.Save();
			});
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Holds the letter key as the current key until OnKeyUp clears it.
			if (KeyboardShortcut.KeyIsValidForShortcutLetter(e.Key))
			{
				IoC.ShortcutService.CurrentKeyPressed = e.Key;
			}
			if (e.OriginalSource is TextBox && e.Key != Key.Escape)
			{
				// When the escape is pressed the key event is directed to textbox
				return;
			}
			// The active algorithm sees the key first. If it reports the key as intercepted,
			// shortcuts are not processed.
			var currentAlgo = AlgorithmManager.Default.Current;
			var intercepted = false;
			if (currentAlgo != null)
			{
				intercepted = currentAlgo.OnKeyDown(AlgorithmKeyEventArgs.Create(e));
			}
			if (IoC.ShortcutService != null && !intercepted)
			{
				IoC.ShortcutService.ProcessKey(e.Key);
			}
			// Every key that reaches here is marked handled, including intercepted ones.
			e.Handled = true;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (KeyboardShortcut.KeyIsValidForShortcutLetter(e.Key))
			{
				IoC.ShortcutService.CurrentKeyPressed = null;
			}
			// Key-up always goes to the active algorithm; the shortcut service is not called.
			if (AlgorithmManager.Default.Current != null)
			{
				AlgorithmManager.Default.Current.OnKeyUp(AlgorithmKeyEventArgs.Create(e));
			}
			e.Handled = true;
		}

		public override IShellPanelService PanelContainer => _leftPanel.ViewModel;

		public override string WindowTitle
		{
			get => _windowTitle;
			set
			{
				// A null value keeps the previous title. An empty string shows the application
				// name alone, and "Plan" shows "Plan - " followed by the name.
				if (value == null)
				{
					return;
				}
				var name = IoC.LanguageIsEnglish ? "RallaTec" : "АэроСеть";
				_windowTitle = value;
				if (!string.IsNullOrEmpty(_windowTitle))
				{
					Title = value + " - " + name;
				}
				else
				{
					Title = name;
				}
			}
		}

		private void WindowClosed(object sender, EventArgs e)
		{
			// All saving must come before Environment.Exit, which ends the process immediately.
			SaveWindowSize();
			SavePanelContainerSize();
			DisplayModesService.Default.Save();
			ShellOptions.Default.DisplaySettingTemplates = XmlHelper.WriteToString(DisplaySettingsService.StoredToOptions);
			Options.Default.Save();
			_ribbon?.SaveState();
			if (ShellOptions.Default.ReturnLicenseOnClosing)
			{
				// With SilentModeIsOn false, the activation withdrawal runs in non-silent mode
				// before exit.
				new WithdrawActivationCommand {SilentModeIsOn = false}.Execute(null);
			}
			Environment.Exit(0);
		}

		private void WindowClosing(object sender, CancelEventArgs e)
		{
			// Auto-saving is suspended before the prompt. Choosing No deletes the current
			// auto-save file, and Cancel sets e.Cancel so the window stays open.
			IoC.Shell?.SuspendAutoSaving();
			if (IoC.Scene.HasUnsavedChanges && ModuleAvailabilityService.Default.SchemaEditorIsEnabled())
			{
				var message = IoC.LanguageIsEnglish ? "Save the changes?" : "Сохранить изменения?";
				switch (MessageBoxService.Default.ShowAskMessage(message, true))
				{
					case MessageBoxResult.Yes:
						DataProvider.Save();
						break;
					case MessageBoxResult.No:
						DeleteCurrentAutoSaveFileIfAny();
						break;
					case MessageBoxResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}

		public double PanelContainerWidth
		{
			// Reports the rendered width, while the setter ignores values of zero or below and
			// sets a fixed pixel width.
			get { return _leftColumn.ActualWidth; }
			set
			{
				if (value <= 0)
				{
					return;
				}
				_leftColumn.Width = new GridLength(value, GridUnitType.Pixel);
			}
		}

		public override bool PanelContainerIsVisible
		{
			get { return PanelContainer.PanelContainerVisibility == Visibility.Visible; }
			set
			{
				// Each branch acts only on a real change of state, so hiding twice does not
				// overwrite _lastLeftColumnWidth with the collapsed width of 35.
				if (value && PanelContainer.PanelContainerVisibility != Visibility.Visible)
				{
					PanelContainerWidth = _lastLeftColumnWidth;
					_leftGridSplitter.IsEnabled = true;
					PanelContainer.ShowContainer();
					MineSectionPanelVM.Default.RecalculateAllIndicators();
				}
				else if (!value && PanelContainer.PanelContainerVisibility == Visibility.Visible)
				{
					_lastLeftColumnWidth = PanelContainerWidth;
					PanelContainerWidth = HiddenLeftPanelWidth;
					_leftGridSplitter.IsEnabled = false;
					PanelContainer.HideContainer();
				}
			}
		}

		private void HandleDropping(object sender, DragEventArgs e)
		{
			// Only the first dropped file is considered. Its extension is matched
			// case-insensitively against registered handlers, the first match handles it, and with
			// no match the drop is ignored.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				var files = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (files.Length > 0)
				{
					string fileExtension = Path.GetExtension(files[0]);
					if (fileExtension == null) return;
					var handler = IoC.Default.GetAll<IFileDropHandler>()
						.FirstOrDefault(h => h.FileExtension.ToLower() == fileExtension.ToLower());
					if (handler != null)
					{
						handler.Handle(files[0]);
					}
				}
			}
		}

		private void MainWindowOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		public void OpenDefaultFile()
		{
			// A start-up file is opened only when a name was given and the data provider works
			// with files.
			if (App.Default != null && !string.IsNullOrEmpty(App.Default.InitialFileName) && DataProvider is IFileDataProvider)
			{
				OpenSchemaFromFile(App.Default.InitialFileName);
			}
		}
	}
}
