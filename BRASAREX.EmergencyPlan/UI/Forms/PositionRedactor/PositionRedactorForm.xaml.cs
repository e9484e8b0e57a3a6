/*
 * A dialog that hosts the position redactor view model and keeps its own size in application
 * settings. The size is read once in the constructor and written on OK and again when the window
 * closes. Each size change raises a shell event. Switching sections is guarded: the new selection
 * is accepted only if the view model validates the previously selected index, and otherwise the
 * list is put back. Escape closes the window without setting DialogResult.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using Ninject;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
  using Settings = BRASAREX.EmergencyPlan.Properties.Settings;

  internal partial class PositionRedactorForm : Window
  {
    public static readonly Guid ResizePositionRedactorId = new Guid("e584cce4-2d59-4c84-9bba-424ddc4fac50");
    /// <summary>
    /// The index of the last section whose selection was accepted, starting at 0.
    /// </summary>
    private int _previousSelectedSectionIndex;

    public PositionRedactorForm()
    {
      InitializeComponent();
      ViewModel = new PositionRedactorFormVM();
      SetFormSize();
      SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
    }

    private static void OnSizeChanged(object sender, SizeChangedEventArgs e) => IoC.Shell.RaiseShellEvent(ResizePositionRedactorId);

    private PositionRedactorFormVM ViewModel
    {
      get => DataContext as PositionRedactorFormVM;
      set => DataContext = value;
    }

    private void BtnOkClick(object sender, RoutedEventArgs e)
    {
      // Close also fires WindowClosing, so the size is saved twice on OK.
      SaveFormSize();
      DialogResult = true;
      Close();
    }

    private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e) => SaveFormSize();

    private void OnPositionsDropDownClosed(object sender, EventArgs e) => ViewModel.PositionsDropDownClosedCommand.Execute(null);

    private void WindowKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Escape)
        return;
      Close();
      e.Handled = true;
    }

    private void OnSectionSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (ViewModel.IsValidate(_previousSelectedSectionIndex))
        _previousSelectedSectionIndex = _sectionsListBox.SelectedIndex;
      else
        _sectionsListBox.SelectedIndex = _previousSelectedSectionIndex;
    }

    private void SetFormSize() => ErrorHandler.TryReadSettings(() =>
    {
      Settings settings = Settings.Default;
      Width = settings.PositionRedactorFormWidth;
      Height = settings.PositionRedactorFormHeight;
    });

    private void SaveFormSize() => ErrorHandler.TrySaveSettings(() =>
    {
      Settings settings = Settings.Default;
      settings.PositionRedactorFormWidth = Width;
      settings.PositionRedactorFormHeight = Height;
      settings.Save();
    });
  }
}
