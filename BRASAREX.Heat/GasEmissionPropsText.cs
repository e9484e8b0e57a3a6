/*
 * Supplies the Russian and English labels for the gas emission property fields. Each label is
 * keyed by a fixed Guid. TextIds lists the seven keys, and Text turns a key plus a language Guid
 * into the label for that language. Only the English UI language id gives English text; every
 * other language id gives Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class GasEmissionPropsText : IUITextModule
    {
        /// <summary>
        /// Callers pass these same static fields back into Text. Each key must be unique, and the
        /// same field must appear both in TextIds and in a branch of Text.
        /// </summary>
        public static readonly Guid IntensityId = new Guid("95858943-ab94-479d-8278-37b833e69b58");
        public static readonly Guid LengthId = new Guid("da6eba0d-c2b9-4330-bd0b-6a9c18ee34ac");
        public static readonly Guid DefinedId = new Guid("23f6be71-d907-44de-8347-d24873459f87");
        public static readonly Guid ByIntensityId = new Guid("9417dab9-9352-41df-8178-7204d9e08f73");
        public static readonly Guid ByMeasurementsId = new Guid("3642a5a5-f5b7-4169-af31-627b6fa1e6d8");
        public static readonly Guid ConsumptionRibId = new Guid("abdc3d15-ae9c-440c-acc0-de219e458cbf");
        public static readonly Guid ConcentrationId = new Guid("d093f5a8-4e55-46a9-a823-6e9162fca200");

        /// <summary>
        /// The iterator is lazy and yields the keys in declaration order, starting again on every
        /// enumeration. To add a label, add a field, a yield here and a branch in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IntensityId;
                yield return LengthId;
                yield return DefinedId;
                yield return ByIntensityId;
                yield return ByMeasurementsId;
                yield return ConsumptionRibId;
                yield return ConcentrationId;
            }
        }

        /// <summary>
        /// The language is checked once, then the key is tested against each field in turn; the
        /// first match returns.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {

            // English needs an exact match with EnglishUILanguage.IdValue. Any other id,
            // Guid.Empty included, falls to the Russian branch. For example, LengthId with a
            // non-English id returns "Протяженность:".
            bool english = (languageId == EnglishUILanguage.IdValue);

            if (textId == IntensityId)
            {
                if (!english)
                {
                    return "Интенсивность:";
                }
                return "Intensity:";
            }

            if (textId == LengthId)
            {
                if (!english)
                {
                    return "Протяженность:";
                }
                return "Length:";
            }

            if (textId == DefinedId)
            {
                if (!english)
                {
                    return "Задается:";
                }
                return "Defined:";
            }

            if (textId == ByIntensityId)
            {
                if (!english)
                {
                    return "Интенсивностью";
                }
                return "By intensity";
            }

            if (textId == ByMeasurementsId)
            {
                if (!english)
                {
                    return "На основании замеров";
                }
                return "Based on measurements";
            }

            if (textId == ConsumptionRibId)
            {
                if (!english)
                {
                    return "Расход в выработке:";
                }
                return "Consumption in rib:";
            }

            if (textId == ConcentrationId)
            {
                if (!english)
                {
                    return "Замеренная концентрация:";
                }
                return "Measured concentration:";
            }


            // A Guid not listed in TextIds reaches this point and gets an empty string, not null.
            return "";
        }

    }
}
