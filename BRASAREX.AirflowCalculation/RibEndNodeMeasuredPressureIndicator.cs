using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Значения фактических давлений в конечных узлах выработок.
  /// </summary>
  class RibEndNodeMeasuredPressureIndicator : RibEndNodeQuantityIndicator
  {
    /// <summary>
    /// An instance field, not static, unlike the mode Ids; IsDisplayed also looks the indicator up
    /// on a node by this value.
    /// </summary>
    public readonly Guid IdValue = new Guid("b344ae58-ce1e-4eb7-8174-f4d51e9d8232");



    /// <summary>
    /// Уникальный идентификатор этого отображаемого индикатора.
    /// </summary>
    public override Guid Id
    {
      get
      {
        return IdValue;
      }   // get
    }   // Id



    /// <summary>
    /// Уникальный идентификатор физической величины, измерение которой выдает данный индикатор.
    /// </summary>
    public override Guid QuantityId
    {
      get
      {
        // Values are reported as air pressure, so they are formatted in the pressure unit.
        return AirPressureQuantity.IdValue;
      }   // get
    }   // QuantityId



    /// <summary>
    /// Отображаемое имя этого отображаемого индикатора.
    /// </summary>
    public override string DisplayName
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Фактическое давление";
        else
          return "Measured air pressure";
      }   // get
    }   // DisplayName



    /// <summary>
    /// Имя группы, к которой принадлежит данный индикатор.
    /// </summary>
    public override string GroupName
    {
      get
      {
        return IoC.Language.Text(CommonUITextModule.VentilationInputDataId);
      }   // get
    }   // GroupName



    /// <summary>
    /// Индекс в порядке перечисления группы (по возрастанию) индикаторов и категорий индикаторов,
    /// к которой принадлежит данный отображаемый индикатор.
    /// </summary>
    public override double GroupIndex
    {
      get
      {
        // Grouped under ventilation input data in group 1, at position 2 within that group.
        return 1;
      }   // get
    }   // GroupIndex



    /// <summary>
    /// Индекс в порядке перечисления группы (по возрастанию) индикаторов, к которой
    /// принадлежит данный индикатор.
    /// </summary>
    public override double OrderIndex
    {
      get
      {
        return 2;
      }   // get
    }   // OrderIndex



    /// <summary>
    /// Отображаемое имя этого индикатора, подходящее для использования в заголовках стоблцов
    /// </summary>
    public override string ShortDisplayName
    {
      get
      {
        // Short column header; the prime tells measured pressure apart from model pressure.
        return "P'";
      }   // get
    }   // ShortDisplayName



    /// <summary>
    /// Определяет, отображается ли данный индикатор в составе различных плагинов на данный момент.
    /// </summary>
    /// <param name="ribEndNode">
    /// Конечный узел выработки, данные которого должен получить индикатор.
    /// </param>
    /// <returns>
    /// true - если индикатор отображается в составе плагинов, false - если не отображается.
    /// </returns>
    public override bool IsDisplayed(IRibEndNode ribEndNode)
    {
      // Checked before the scene lookup, so null always throws even when the measured pressure
      // mode is on.
      if (ribEndNode == null)
        throw new ArgumentNullException("ribEndNode");

      // While the measured pressure mode is on, every end node shows this indicator whatever its
      // own settings.
      if (IoC.Scene.HasDisplayModeEnabled(DisplayEndNodeMeasuredPressureMode.ModeId))
        return true;

      // Otherwise it shows only on nodes that have this indicator attached.
      return ribEndNode.HasIndicator(IdValue);
    }   // IsDisplayed



    /// <summary>
    /// Возвращает значение плагина отображаемого индикатора для определенного расчетного объекта.
    /// </summary>
    /// <param name="ribEndNode">Расчетный объект.</param>
    /// <returns>
    /// Значение, которое будет отображаться у данного индикатора для заданного узла.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Значение ribEndNode задано равным null.
    /// </exception>
    public override object Value(IRibEndNode ribEndNode)
    {
      if (ribEndNode == null)
        throw new ArgumentNullException("ribEndNode");

      double? measuredP = RibEndNodeProperties.MeasuredAirP(ribEndNode);

      // A node with no measured pressure gives null, so no value is shown rather than a zero.
      if (measuredP == null)
        return null;

      // The plain double is returned, not the nullable wrapper.
      return measuredP.Value;
    }   // Value

  }   // RibEndNodeMeasuredPressureIndicator
}   // BRASAREX.AirflowCalculation
