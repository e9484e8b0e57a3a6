using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Представление вкладки свойств шаблона легенды для градиента.
  /// </summary>
  internal partial class GradientLegendProps : IVisualObjectPropertiesSection
  {
    #region Константы

    /// <summary>
    /// Идентификатор вкладки свойств шаблона градиентных цветов.
    /// </summary>
    public static readonly Guid IdValue = new Guid("a81c20ad-e491-46e2-aa98-b8d05a456958");

    #endregion

    #region Поля, свойства и методы

    /// <summary>
    /// These nodes are captured in Initialize, and Save writes to them rather than to whatever is
    /// selected when it runs.
    /// </summary>
    private readonly List<INode> _editedNodes = new List<INode>();

    /// <summary>
    /// Создает объект класса.
    /// </summary>
    public GradientLegendProps()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Идентификатор раздела свойств.
    /// </summary>
    public Guid Id { get { return IdValue; } }

    /// <summary>
    /// Индекс сортировки раздела свойств.
    /// </summary>
    public double OrderIndex { get { return 0.0; } }

    /// <summary>
    /// Имя раздела свойств.
    /// </summary>
    public string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Title Font" : "Шрифт подписей"; }
    }

    /// <summary>
    /// Идентификатор вкладки, на которой находится этот раздел свойств.
    /// </summary>
    public Guid TabId
    {
      get { return new Guid("409c242f-a256-4a23-875d-f8d742bfb552"); }
    }

    /// <summary>
    /// Имя вкладки.
    /// </summary>
    public string TabDisplayName
    {
      get { return IoC.Language.Text(CommonUITextModule.CommonId); }
    }

    /// <summary>
    /// Индекс сортировки вкладки свойств.
    /// </summary>
    public double TabOrderIndex
    {
      get { return 1.0; }
    }

    /// <summary>
    /// Управляющий элемент вкладки.
    /// </summary>
    public System.Windows.FrameworkElement UI
    {
      get { return this; }
    }

    /// <summary>
    /// Определяет, что вкладка свойств относится к нужному визуальному объекту.
    /// </summary>
    public bool IsApplicable(IVisualObject visualObject)
    {
      var node = visualObject as INode;
      // Matching by template code limits the section to gradient legend nodes.
      return node != null && node.ItemCode == GradientLegendTemplate.CodeValue;
    }

    /// <summary>
    /// Коллекция выбранных в данный момент узлов.
    /// </summary>
    private IEnumerable<INode> SelectedNodes 
    {
      get { return IoC.Scene.SelectedObjects.Where(o => IsApplicable(o)).OfType<INode>(); }
    }

    /// <summary>
    /// Регистрация обработчиков событий управляющих элементов.
    /// </summary>
    public void RegisterEventHandlers()
    {
    }

    /// <summary>
    /// Заполнение управляющих элементов значениями.
    /// </summary>
    public void Initialize(IVisualObject visualObject)
    {
      _editedNodes.Clear();
      // The visualObject argument is not used; all selected legend nodes are edited together.
      _editedNodes.AddRange(this.SelectedNodes);

      var firstNode = _editedNodes.FirstOrDefault();

      if (firstNode == null)
      {
        return;
      }

      // Each field shows a value only when all nodes agree. Otherwise null marks it as mixed, and
      // Save skips it.
      if (_editedNodes.All(n => NodeProps.FontFamily(n) == NodeProps.FontFamily(firstNode)))
      {
        _pFont.TextFontFamily = NodeProps.FontFamily(firstNode);
      }
      else
      {
        _pFont.TextFontFamily = null;
      }

      if (_editedNodes.All(n => NodeProps.FontSize(n) == NodeProps.FontSize(firstNode)))
      {
        // Nodes store the size in pixels, while the panel shows millimetres.
        _pFont.TextFontSize = Conversions.FromPixelToMm(NodeProps.FontSize(firstNode));
      }
      else
      {
        _pFont.TextFontSize = null;
      }

      if (_editedNodes.All(n => NodeProps.FontIsBold(n) == NodeProps.FontIsBold(firstNode)))
      {
        _pFont.TextIsBold = NodeProps.FontIsBold(firstNode);
      }
      else
      {
        _pFont.TextIsBold = null;
      }

      if (_editedNodes.All(n => NodeProps.FontIsItalic(n) == NodeProps.FontIsItalic(firstNode)))
      {
        _pFont.TextIsItalic = NodeProps.FontIsItalic(firstNode);
      }
      else
      {
        _pFont.TextIsItalic = null;
      }

      if (_editedNodes.All(n => NodeProps.FontColor(n) == NodeProps.FontColor(firstNode)))
      {
        _pFont.TextColor = NodeProps.FontColor(firstNode);
      }
      else
      {
        // Color cannot be null, so Transparent marks a mixed colour. This also means a transparent
        // colour is never saved from the panel.
        _pFont.TextColor = System.Windows.Media.Colors.Transparent;
      }
    }

    /// <summary>
    /// Запись информации в объекты или в глобальные настройки модуля.
    /// После записи модуль в любом случае не должен оперировать объектом visualObject,
    /// так как по результатам операции может возвращаться команда undo, которая
    /// будет заново переписывать информацию в этот же объект.
    /// </summary>
    public ISceneCommand Save()
    {
      // Only fields with a definite value are written. A blank family or a null size, style or
      // mixed colour leaves each node's own value.
      for (int i = 0; i < _editedNodes.Count; i++)
      {
        INode node = _editedNodes[i];

        if (!string.IsNullOrWhiteSpace(_pFont.TextFontFamily))
        {
          NodeProps.SetFontFamily(node, _pFont.TextFontFamily);
        }

        if (_pFont.TextFontSize != null)
        {
          // A size that converts to zero or less is dropped by SetFontSize.
          NodeProps.SetFontSize(node, Conversions.FromMmToPixel(_pFont.TextFontSize.Value));
        }

        if (_pFont.TextIsBold != null)
        {
          NodeProps.SetFontIsBold(node, _pFont.TextIsBold.Value);
        }

        if (_pFont.TextIsItalic != null)
        {
          NodeProps.SetFontIsItalic(node, _pFont.TextIsItalic.Value);
        }

        if (_pFont.TextColor != System.Windows.Media.Colors.Transparent)
        {
          NodeProps.SetFontColor(node, _pFont.TextColor);
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает или устанавливает признак изменения видимости раздела свойств на панели свойств.
    /// </summary>
    public bool PanelIsVisible { get; set; }

    /// <summary>
    /// Возвращает или устанавливает признак возможности менять высоту раздела свойств.
    /// </summary>
    public bool IsResizable
    {
      get { return false; }
    }

    #endregion
  }
}
