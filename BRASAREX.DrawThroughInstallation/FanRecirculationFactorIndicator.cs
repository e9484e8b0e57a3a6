#region

using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.DrawThroughInstallation
{
    /// <summary>
    ///     Индикатор коэффициента рециркуляции
    /// </summary>
    internal class FanRecirculationFactorIndicator : IRibItemIndicator
    {
        /// <summary>
        /// Indicator identifier looked up on each item by IsDisplayed, so items that already carry
        /// it depend on this value staying fixed.
        /// </summary>
        public readonly Guid IdValue = new Guid("28e8080e-fe4a-4f72-aaec-c104ea52b0b3");

        /// <summary>
        ///     Идентификатор
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        ///     Отображаемое имя
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Recirculation factor";
                return @"Коэффициент рециркуляции";
            }
        }

        /// <summary>
        ///     Имя группы индикаторов
        /// </summary>
        public string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        /// <summary>
        ///     Индекс группы
        /// </summary>
        public double GroupIndex => 2;

        /// <summary>
        ///     Номер позции в группе
        /// </summary>
        public double OrderIndex => 5;

        /// <summary>
        ///     Единицы измерения
        /// </summary>
        public string UnitOfMeasure => "";

        /// <summary>
        ///     Сокращенное отображаемое имя
        /// </summary>
        public string ShortDisplayName => "K";

        /// <summary>
        ///     Является ли объект применимым к индикатору
        /// </summary>
        /// <param name="ribItem">Объект проверяемый на примение индикатора</param>
        /// <returns>True - объект применим к индикатору. False - объект не применим к индикатору</returns>
        public bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            // Only templates that enable the booster fan property get the factor, which includes
            // RecirculationPlant.
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty);
        }

        /// <summary>
        ///     Видимость индикатора
        /// </summary>
        /// <param name="ribItem">Проверяемый на видимость индикатора объект</param>
        /// <returns>True - индикатор видим. False - индикатор не видим</returns>
        public bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));
            // With the recirculation factor display mode on, every applicable item shows the
            // indicator whatever its own indicator set holds.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayFanRecirculationFactorMode.ModeId))
                return true;
            // Otherwise the indicator shows only where the item has it switched on.
            return ribItem.HasIndicator(IdValue);
        }

        /// <summary>
        ///     Является ли индикатор объектом поиска
        /// </summary>
        public bool IsSearchVisible => true;

        /// <summary>
        ///     Получение значения индикатора
        /// </summary>
        /// <param name="ribItem">объект, для которого получается значение индикатора</param>
        /// <returns>Значение</returns>
        public object Value(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));
            // The value is computed on each call and not cached, so it follows the current airflow
            // results.
            return FanProperties.CalculateRecirculationFactor(ribItem);
        }

        /// <summary>
        ///     Строковое представление значения индикатора
        /// </summary>
        /// <param name="ribItem">объект, для которого получается значение индикатора</param>
        /// <returns>Строковое представление значения</returns>
        public string ValueStr(IObjectWithCustomFields ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));
            // The cast to double assumes the factor is returned boxed as a double; the cast to
            // IRibItem assumes the caller passes a scene item. Rounding comes first, so 0.4567
            // becomes "0.46" and 2.0 becomes "2" under G12.
            return Math.Round((double) Value((IRibItem) ribItem), 2).ToString("G12");
        }

        /// <summary>
        ///     Выводит дисплейное имя
        /// </summary>
        /// <returns>Дисплейное имя индикатора</returns>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
