using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Текст базового окна вычислительного модуля
    /// </summary>
    class QDistributionCalcFormText: IUITextModule
    {
        
        #region Идентификаторы

        /// <summary>
        /// Заголовок окна вычислений
        /// </summary>
        public static readonly Guid TitleId = new Guid("24e31ade-2bbd-4206-b398-a37afa829488");

        /// <summary>
        /// Расчет не был выполнен
        /// </summary>
        public static readonly Guid CalculationFailedId = new Guid("c543c0b2-4509-4772-aa33-dbc3c9d5ee83");

        /// <summary>
        /// Затрачено
        /// </summary>
        public static readonly Guid ElapsedTimeId = new Guid("4b024156-86a5-4f39-b2d9-6d04b4effa2a");

        /// <summary>
        /// Количество итераций
        /// </summary>
        public static readonly Guid IterationsCountId = new Guid("c3407f81-ff26-4973-b950-0f3b2ce0cf3d");

        /// <summary>
        /// Ошибка
        /// </summary>
        public static readonly Guid CurrentErrorId = new Guid("d549ab92-2db7-46f8-8642-49f8b0bf5cb8");

        #endregion

        #region Интерфейс IUITextModule


        /// <summary>
        /// Массив поддерживаемых идентификаторов текста
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // Deferred iterator: the ids are produced on each enumeration, in this fixed order,
            // and are never cached.
            get
            {
                yield return TitleId;
                yield return CalculationFailedId;
                yield return ElapsedTimeId;
                yield return IterationsCountId;
                yield return CurrentErrorId;
            }
        }

        /// <summary>
        /// Текст элемента с указанным идентификатором на указанном языке
        /// </summary>
        /// <param name="textId">Идентификатор</param>
        /// <param name="languageId">Язык, на котором следует выдать текст</param>
        /// <returns>Строка с текстом</returns>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English, unknown ids included, falls back to the Russian
            // text.
            bool en = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                if (!en)
                    return "Распределение расходов";
                return "Airflow Distribution";
            }

            if (textId == CalculationFailedId)
            {
                if (!en)
                    return "Не удалось выполнить расчет";
                return "Calculation failed";
            }

            if (textId == ElapsedTimeId)
            {
                if (!en)
                    return "Затрачено:";
                return "Elapsed time:";
            }

            if (textId == IterationsCountId)
            {
                if (!en)
                    return "Итераций:";
                return "Iterations:";
            }

            if (textId == CurrentErrorId)
            {
                // Shown with the value of the task's convergence error, not with an exception
                // message.
                if (!en)
                    return "Невязка:";
                return "Current error:";
            }


            // Ids not listed in TextIds yield an empty string rather than null or an exception, so
            // callers always get a displayable value.
            return "";
        }

        #endregion
    }
}
