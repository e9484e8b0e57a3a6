/*
 * A WPF user control that supplies the general page of the position redactor, showing a position's
 * description and additional info. The constructor sets its own view model as DataContext, and
 * Initialize, Save and IsValidate all pass straight to that view model. The section reports a
 * fixed Id, a localized title and an OrderIndex of 0.0.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX;
using Ninject;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
  internal partial class CommonPositionRedactorSection : UserControl, IPositionRedactorSection
  {
    public static readonly Guid IdValue = new Guid("d089009b-c75d-405e-ae2d-c77d8695f041");

    public CommonPositionRedactorSection()
    {
      InitializeComponent();
      ViewModel = new CommonPositionRedactorSectionVM();
    }

    private CommonPositionRedactorSectionVM ViewModel
    {
      // The cast yields null if DataContext is replaced by anything else, and the forwarding
      // methods below would then throw.
      get => DataContext as CommonPositionRedactorSectionVM;
      set => DataContext = value;
    }

    public Guid Id => IdValue;

    public string DisplayName => IoC.Language.Text(CommonPositionRedactorSectionText.TitleId);

    public double OrderIndex => 0.0;

    public FrameworkElement UI => this;

    public void Initialize(INode position, PositionRedactorFormVM parentVM) => ViewModel.Initialize(position);

    public void Save() => ViewModel.Save();

    public bool IsValidate() => ViewModel.IsValidate();
  }
}
