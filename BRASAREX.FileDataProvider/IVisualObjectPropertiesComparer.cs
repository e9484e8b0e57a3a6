using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Интерфейс компаратора свойств объектов.
    /// </summary>
    interface IVisualObjectPropertiesComparer
    {
        /// <summary>
        /// Сравнить объекты друг с другом.
        /// </summary>
        /// <param name="oldObject">Первоначальное состояние объекта.</param>
        /// <param name="newObject">Редактированное состояние объекта.</param>
        /// <returns>Список свойств объектов в строковом представлении.</returns>
        string CompareProperties(IVisualObject oldObject, IVisualObject newObject);

        /// <summary>
        /// Добавить новый визуальный объект.
        /// </summary>
        /// <param name="newObject">Новый визуальный объект.</param>
        /// <param name="isDeleted">Объект удален или нет.</param>
        /// <returns>Идентификатор созданного визуального объекта.</returns>
        Guid AddNew(IVisualObject newObject, bool isDeleted = false);
    }
}
