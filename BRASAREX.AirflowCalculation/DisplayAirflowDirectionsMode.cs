using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим показа направлений воздушных струй
  /// </summary>
  internal class DisplayAirflowDirectionsMode
    : FanModelDataDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("13841e35-034c-41af-be7a-f6d0583ab43f");

    /// <summary>
    /// Идентификатор события о том, произошел уже расчет
    /// </summary>
    public static readonly Guid AirCalculationEventId =
      new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

    /// <summary>
    /// Идентификатор события изменения выработок
    /// </summary>
    public static readonly Guid MineRibsChangedEventId =
      new Guid("dfc68159-7c0d-4c66-9cc8-de57345fa04c");

    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор
    /// </summary>
    public DisplayAirflowDirectionsMode ()
    {
      // Airflow types are recomputed on each activation, so the arrows match the current
      // calculation rather than a stale one.
      OnActivation += (o, args) =>
                        SetAirflowTypesTask.Default.Run ();
    }

    ///<summary>Инициализация</summary>
    public override void Initialize ()
    {
      base.Initialize ();
      // Without a shell there are no events to listen to, so only the base initialization runs.
      if (IoC.Shell == null) return;

      IoC.Shell.OnShellEvent += (o, e) =>
      {
        // Events that arrive while the mode is off are ignored. The next activation recalculates
        // anyway, so nothing is lost.
        if (!IsEnabled)
          return;
        // A finished airflow calculation may reverse flows, so the arrow types are recomputed.
        if (e.EventId == AirCalculationEventId)
        {
          SetAirflowTypesTask.Default.Run ();
        }

        // Editing airways changes the network, so the types are recomputed for the new airways.
        if (e.EventId == MineRibsChangedEventId)
        {
          SetAirflowTypesTask.Default.Run ();
        }
      };
    }

    #endregion
    #region Свойства

    ///<summary>
    /// Идентификатор режима
    ///</summary>
    public override Guid Id =>
      ModeId;

    /// <summary>
    /// Название режима
    /// </summary>
    public override string DisplayName =>
      IoC.LanguageIsEnglish
        ? "Airflow directions"
        : "Направления движения воздуха";

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays a special arrow for each airway that marks the direction" +
          " of the calculated airflow inside."
        : "Отображение стрелок на выработках, указывающих вычисленное направление " +
          "течения воздуха.";

    /// <summary>
    /// Привязка к вкладке на ленте
    /// </summary>
    public override string SubCategoryName =>
      IoC.Language.Text(CommonUITextModule.RibsId);

    ///<summary>
    /// Размещение режима на ленте
    ///</summary>
    public override Guid ExclusiveTokenId =>
      ModeExclusiveTokenId;

    ///<summary>
    /// Является ли режим индикатором
    ///</summary>
    public override bool IsForIndicator => false;

    /// <summary>
    /// Горячие клавиши по умолчанию
    /// </summary>
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts ()
    {
      // The default chord is D then Q.
      yield return new KeyboardShortcut
      {
        ShellCommandId = ModeId,
        FirstKey = Key.D,
        SecondKey = Key.Q
      };
    }

    #endregion
  }
}
