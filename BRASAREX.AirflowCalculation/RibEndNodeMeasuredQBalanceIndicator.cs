using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Баланс фактических расходов воздуха, входящих в конечный узел выработки и выходящих из
  /// него.
  /// </summary>
  class RibEndNodeMeasuredQBalanceIndicator : RibEndNodeQuantityIndicator
  {
    /// <summary>
    /// An instance field, not static; IsDisplayed also looks the indicator up on a node by this
    /// value.
    /// </summary>
    public readonly Guid IdValue = new Guid("0adc3880-51fb-4e16-b6a2-d2f2df997a61");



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
        // The balance is a difference of air quantities, so it takes the air quantity unit.
        return AirQQuantity.IdValue;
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
          return "Баланс фактических расходов";
        else
          return "Balance of measured air quantities";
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
        // Same group as the measured pressure indicator, listed right after it at position 3.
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
        return 3;
      }   // get
    }   // OrderIndex



    /// <summary>
    /// Отображаемое имя этого индикатора, подходящее для использования в заголовках стоблцов
    /// </summary>
    public override string ShortDisplayName
    {
      get
      {
        // Short column header for the balance.
        return "B";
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
      // Checked first, so null always throws even when the survey mode is on.
      if (ribEndNode == null)
        throw new ArgumentNullException("ribEndNode");

      // While the wrong vent survey mode is on, every end node shows this indicator.
      if (IoC.Scene.HasDisplayModeEnabled(DisplayWrongVentSurveyQsMode.ModeId))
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

      double balance = RibEndNodeProperties.CalculateQBalance(ribEndNode);

      // Balances within 0.1 either way count as closed and show nothing. For example, -0.08 is
      // hidden and 0.15 is shown. The limit is in the model's own units, before any conversion for
      // display.
      if (Math.Abs(balance) <= 0.1)
        return null;

      // The returned value keeps its sign, so the direction of the imbalance can be seen.
      return balance;
    }   // Value

  }   // RibEndNodeMeasuredQBalanceIndicator
}   // BRASAREX.AirflowCalculation
