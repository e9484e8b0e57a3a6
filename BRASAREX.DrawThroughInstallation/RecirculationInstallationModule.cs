namespace BRASAREX.DrawThroughInstallation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// модуль установки Рециркуляционная установка
    /// </summary>
    public class РециркуляционнаяУстановкаМодуль : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("5e9c0553-f183-4f95-8722-6cf1cabaf05b");

        /// <summary>
        ///     Идентификатор модуля. Гарантируется уникальность модулей с одинаковым именем и разными идентификаторами
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        ///     Инициализация
        /// </summary>
        public override void Initialize()
        {
            // Регистрируем индикатор
            this.Kernel.Bind<IRibItemIndicator>().To<FanRecirculationFactorIndicator>().InSingletonScope();

            // Производит привязку DisplayMode-объекта - влияет на то, как нарисуется сцена
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayFanRecirculationFactorMode>();

            // Те объекты что можно рисовать на сцене
            // (отвечают за отображение и расчеты)
            this.Kernel.Bind<IRibItemTemplate>().To<RecirculationPlant>();
            // Unlike the bindings above, one shared properties section instance is registered
            // here.
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new DrawThroughProperties());
        }

        /// <summary>
        ///     Заголовок модуля
        /// </summary>
        public override string DisplayName => @"Рециркуляционная установка";

        /// <summary>
        ///     Группа в которую будут включены элементы модуля
        /// </summary>
        public override string GroupName => IoC.Language.Text(CommonUITextModule.RibItemsId);
        public override string IsLicensedStr => @"EAAAAKaY25clTPTgan8rTPnRjjq+vMbaxuN+bLDPj6xzqgLZ";

        /// <summary>
        ///     Загрузка
        /// </summary>
        public override void Load()
        {
        }
    }
}
