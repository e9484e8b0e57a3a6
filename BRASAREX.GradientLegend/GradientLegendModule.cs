using System;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Точка входа в модуль.
  /// </summary>
  public class GradientLegendModule : ModuleInfoBase
  {
    #region Поля, свойства и методы интерфейса IModuleInfo

    /// <summary>
    /// Ключ лицензирования модуля.
    /// </summary>
    public override string IsLicensedStr => "EAAAAHwNBHF0OcAq6cVSdXMYX0Z1Vcq9DDGwI8Aq/huSYlOF";

    /// <summary>
    /// Человеко-понятное имя модуля.
    /// </summary>
    public override string DisplayName => IoC.LanguageIsEnglish ? "Gradient legend" : "Легенда для градиента";

    /// <summary>
    /// Идентификатор категории инструментов модуля.
    /// </summary>
    public override string GroupName => IoC.Language.Text(CommonUITextModule.NodesId);

    /// <summary>
    /// Уникальный идентификатор модуля.
    /// </summary>
    public readonly Guid IdValue = new Guid("500edc4e-cf93-4401-a410-770de37c1d83");

    /// <summary>
    /// Уникальный идентификатор модуля.
    /// </summary>
    public override Guid Id => IdValue;

    #endregion

    #region Методы

    /// <summary>
    /// Регистрация зависимостей модуля.
    /// </summary>
    public override void Initialize()
    {
      // The rule, template and display mode are singletons, so every request for their interface
      // gets the same instance.
      Kernel.Bind<IVerificationRule>().To<GradientLegendRule>().InSingletonScope();
      Kernel.Bind<INodeTemplate>().To<GradientLegendTemplate>().InSingletonScope();
      Kernel.Bind<ISceneDisplayMode>().To<DisplayGradientLegendMode>().InSingletonScope();
      // The properties panel is created once here, when Initialize runs, and that one control is
      // shared by every request.
      Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new GradientLegendProps());
    }

    /// <summary>
    /// Вызывается после метода IModuleInfo.Initialize.
    /// </summary>
    public override void Load()
    {
    }

    #endregion
  }
}
