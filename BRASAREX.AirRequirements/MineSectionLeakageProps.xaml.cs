/*
 * A WPF user control that serves as one section of a mine-section properties editor. Initialize
 * stores the section and sets a MineSectionLeakagePropsVM as the DataContext, and Save passes on
 * to that view model, so Initialize must run first. Two pairs of order and caption properties set
 * the tab position and title, with captions picked by IoC.LanguageIsEnglish.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace BRASAREX.AirRequirements
{
  partial class MineSectionLeakageProps : UserControl
                                        , IMineSectionPropertiesSection
  {
    /// <summary>
    /// Each read builds a new Guid from the same literal, so every instance reports the same id.
    /// </summary>
    public Guid TadId
    {
      get
      {
        return new Guid("f4c17d30-8c5e-4095-8d41-21eb60a7589c");
      }

    }
    public double TabOrderIndex
    {
      get
      {
        return 2;
      }
    }
    public string TabDisplayName
    {
      get
      {
        if (IoC.LanguageIsEnglish)
          return "Incoming Air";
        return "Входящий воздух";
      }
    }

    public MineSectionLeakageProps()
    {
      InitializeComponent();
    }

    #region Реализация интерфейса IMineSectionPropertiesSection
    public double OrderIndex
    {
      get
      {
        return 2;
      }
    }
    public string DisplayName
    {
      get
      {
        if (IoC.LanguageIsEnglish)
          return "Leakage";
        return "Утечки";
      }
    }
    public FrameworkElement UI
    {
      get
      {
        return this;
      }
    }
    public MineSection MineSection { get; private set; }

    /// <summary>
    /// Calling this again replaces the earlier view model. ownerWindow goes to the view model, and
    /// focus is not used.
    /// </summary>
    public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
    {
      MineSection = mineSection;
      DataContext = new MineSectionLeakagePropsVM(mineSection, ownerWindow);
    }
    /// <summary>
    /// This needs Initialize to have set the DataContext. Otherwise the as cast gives null and the
    /// call throws NullReferenceException.
    /// </summary>
    public void Save()
    {
      (DataContext as MineSectionLeakagePropsVM).Save();
    }
    #endregion

  }
}
