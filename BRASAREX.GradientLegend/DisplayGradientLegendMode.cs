using System;
using System.Diagnostics.CodeAnalysis;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Режим отображения легенд для градиентов.
  /// </summary>
  [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes")]
  internal class DisplayGradientLegendMode : NodesDisplayMode
  {
    #region Поля, свойства и методы

    /// <summary>
    /// Идентификатор режима отображения легенды для градиента.
    /// </summary>
    public static readonly Guid ModeId = new Guid("44cfb67f-de4e-4ed0-8983-5d8f00f0bb88");

    /// <summary>
    /// Признак того, что режим доступен по умолчанию.
    /// </summary>
    public override bool IsEnabledByDefault => true;

    /// <summary>
    /// Идентификатор режима отображения.
    /// </summary>
    public override Guid Id => ModeId;

    /// <summary>
    /// Название режима отображения.
    /// </summary>
    public override string DisplayName => IoC.LanguageIsEnglish ? "Gradient legends" : "Легенды для градиентов";

    /// <summary>
    /// Описание режима отображения.
    /// </summary>
    public override string Description => IoC.LanguageIsEnglish
                                            ? "Displays gradient legends."
                                            : "Включение или отключение отображения легенд для градиентов.";

    /// <summary>
    /// Имя подкатегории режима отображения.
    /// </summary>
    public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

    /// <summary>
    /// Идентификатор эксклюзивного токена.
    /// </summary>
    /// <remarks>
    /// Если категория режимов отображения одна, то это свойство должно вернуть
    /// Guid.Empty, в противном случае должно вернуть идентификатор некой
    /// сущности, которая необходима и достаточна для того чтобы во всем проекте
    /// была только одна категория режимов отображения, которые определяются этой
    /// сущностью.
    /// </remarks>
    public static readonly Guid ModeExclusiveTokenId = new Guid("592b687d-59c1-402a-a438-cc1df1866d77");

    /// <summary>
    /// Идентификатор эксклюзивного токена (прочитайте о эксклюзивных токенах в
    /// документации по ISceneDisplayMode.ExclusiveTokenId).
    /// </summary>
    public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

    /// <summary>
    /// Отвечает за то, используется ли режим для паспортов и подтоварников,
    /// или только для индикаторов. 
    /// </summary>
    public override bool IsForIndicator => false;

    #endregion
  }
}
