/*
 * Supplies the English and Russian captions for the schema import form: layer selection, minimum
 * elevation, screen scale, length unit and the Back and Next buttons. Each caption is keyed by a
 * fixed GUID. TextIds lists the seven keys, and Text maps a key plus a language to its caption.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    internal class ImportFormText : IUITextModule
    {
        public static readonly Guid SelectionOfLayersId = new Guid("a095cc81-14a7-4801-b947-d8238041db5a");
        public static readonly Guid SchemaLayerId = new Guid("0cd35ea9-52b1-484a-bc27-98745e5a7ee5");
        public static readonly Guid MinElevationId = new Guid("a3aeb7ad-4435-47c3-9e34-36b31d13dd72");
        public static readonly Guid ScaleFactorId = new Guid("0d2c76c5-7481-4b0c-b458-525cfdb0edd0");
        public static readonly Guid UnitOfLengthId = new Guid("39fc03e7-e3ee-45e5-a3a9-9475a1bf3849");
        public static readonly Guid NextId = new Guid("668cfe98-c711-41ca-a531-aec51f4cee41");
        public static readonly Guid BackId = new Guid("c7409b6f-051e-4029-9119-e14e98140d91");

        /// <summary>
        /// Lists every id that Text handles. A new id field also needs a yield here and a branch in
        /// Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return SelectionOfLayersId;
                yield return SchemaLayerId;
                yield return MinElevationId;
                yield return ScaleFactorId;
                yield return UnitOfLengthId;
                yield return NextId;
                yield return BackId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English id selects English; every other language id falls to the Russian
            // caption.
            bool isRus = languageId != EnglishUILanguage.IdValue;

            if (textId == SelectionOfLayersId)
            {
                return isRus ? "Разбиение по слоям на схеме:" : "Selection of schema layers:";
            }

            if (textId == SchemaLayerId)
            {
                return isRus ? "Название слоя" : "Layer Name";
            }

            if (textId == MinElevationId)
            {
                return isRus ? "Мин. высотная отметка" : "Min Elevation";
            }

            if (textId == ScaleFactorId)
            {
                return isRus ? "Экранный масштаб:" : "Screen scale:";
            }

            if (textId == UnitOfLengthId)
            {
                return isRus ? "Единица длины:" : "Unit of length:";
            }

            // Back is tested before Next, although TextIds lists them the other way round; the ids
            // differ, so the order of these checks does not change any result.
            if (textId == BackId)
            {
                return isRus ? "Назад" : "Back";
            }

            if (textId == NextId)
            {
                return isRus ? "Далее" : "Next";
            }

            // Unknown ids get an empty string, so callers show a blank caption.
            return "";
        }
    }
}
