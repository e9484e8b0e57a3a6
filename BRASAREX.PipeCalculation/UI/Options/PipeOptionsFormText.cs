/*
 * Supplies the English and Russian labels for the pipe options form, each keyed by a fixed Guid.
 * TextIds tells the caller which ids this module can answer, and Text turns an id and a language
 * id into a string. English is chosen only when the language id equals EnglishUILanguage.IdValue,
 * and Russian is returned for any other language. Ids that match none of the six fields give an
 * empty string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation.UI.Options
{
    internal class PipeOptionsFormText : IUITextModule
    {
        public static readonly Guid LiquidId = new Guid("9c55099b-7645-4241-90b3-210286e90acd");
        public static readonly Guid PipeColorId = new Guid("483ae794-0455-4afd-94b5-93d306c21c90");
        public static readonly Guid LiquidDensityId = new Guid("b7523b73-af9d-4da1-9c15-a1773c83b25f");
        public static readonly Guid UnitId = new Guid("a1c889dc-fd35-4d20-b141-059bf42bbb63");
        public static readonly Guid AirDuctId = new Guid("3a63e91a-050d-4e5c-bbff-d71ec33928c7");
        public static readonly Guid WaterPipesId = new Guid("b80bd131-ef8a-449e-a65f-53dd22445561");

        /// <summary>
        /// The iterator runs again on each enumeration and yields the same six ids every time,
        /// though in a different order from the field declarations.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return LiquidId;
                yield return LiquidDensityId;
                yield return UnitId;
                yield return PipeColorId;
                yield return AirDuctId;
                yield return WaterPipesId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one, including Guid.Empty, falls through to
            // the Russian text.
            bool englishIsTheLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == LiquidId)
            {
                return englishIsTheLanguage ? "Liquid" : "Жидкость";
            }

            if (textId == LiquidDensityId)
            {
                return englishIsTheLanguage ? "Density" : "Плотность: ";
            }
            
            if (textId == UnitId)
            {
                return englishIsTheLanguage ? "kg/m3": "кг/м3";
            }
            
            if (textId == PipeColorId)
            {
                return englishIsTheLanguage ? "The color of the tubing" : "Цвет трубопровода";
            }

            if (textId == AirDuctId)
            {
                return englishIsTheLanguage ? "Air duct color: " : "Цвет воздухопровода: ";
            }

            if (textId == WaterPipesId)
            {
                return englishIsTheLanguage ? "Water pipe color: " : "Цвет водопровода: ";
            }

            // An unknown id returns an empty string rather than null, so callers can show it
            // without a null check.
            return "";
        }
    }
}
