using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRASAREX.EmergencyPlan
{
  /// <summary>
  /// Сервисные функции путей движения
  /// </summary>
  internal class ErPathsFormatter
  {
    #region Constants.

    /// <summary>
    /// Разделитель выработок на схеме
    /// </summary>
    public const string RibDelimiter = ", ";

    /// <summary>
    /// Имени ответвления нет
    /// </summary>
    public const string NoNamedRibsRu = "Путь не содержит ни одной именнованной выработки"; 
    
    /// <summary>
    /// Имени ответвления нет
    /// </summary>
    public const string NoNamedRibsEn = "The path contains no named airways";

    #endregion


    #region Constructors.

    /// <summary>
    /// Создает экземпляр форматера выработок
    /// </summary>
    /// <param name="paths">Список путей эвакуации</param>
    public ErPathsFormatter(params ErPath[] paths)
    {
      // A null array is rejected, but a call with no arguments gives an empty list and ToString
      // then returns an empty string.
      Paths = paths ?? throw new ArgumentNullException("paths");
    }

    #endregion

    #region Properties.

    /// <summary>
    /// Список путей горноспасателей
    /// </summary>
    public IList<ErPath> Paths { get; private set; }

    #endregion

    #region Methods.

    /// <summary>
    /// Выводит перечень имен ответвлений
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      foreach (ErPath path in Paths)
      {
        // Paths are separated by a blank line, which is placed only once something has been
        // written, so a leading path that adds nothing shifts where separators appear.
        if (s.Length > 0)
        {
          s.Append(Environment.NewLine);
          s.Append(Environment.NewLine);
        }

        bool isFirst = true;
        bool nameExists = false; // путь содержит, как минимум, одно именованное ответвление?
        foreach (IRib r in path.Ribs)
        {
          if (!string.IsNullOrEmpty(r.Name))
          {
            // The delimiter goes before every name except the first, so unnamed workings add no
            // empty entries to the list.
            if (!isFirst)
              s.Append(RibDelimiter);
            isFirst = false;

            s.Append(r.Name);
            nameExists = true;
          }
        }
        // путь не содержит ни одну именоманую выработку
        if (!nameExists && path.Ribs.Count > 0)
          s.Append(IoC.LanguageIsEnglish ? NoNamedRibsEn : NoNamedRibsRu);
      }
      return s.ToString();
    }
    #endregion
  }
}
