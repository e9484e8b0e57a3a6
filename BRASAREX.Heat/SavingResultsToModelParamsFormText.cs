/*
 * Supplies English and Russian labels for the dialog that saves heat results into the model: its
 * title and its four option check boxes. TextIds yields all five ids in a fixed order, and Text
 * maps each id to its label by a chain of comparisons, choosing English only when the language id
 * equals the English UI language id and Russian otherwise.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SavingResultsToModelParamsFormText : IUITextModule
    {
        // Элементы модуля текстов 

        public static readonly Guid SavingResultsToModelId = new Guid("{AB4EAA1C-044A-4C78-8183-0A47F168022C}");

        /// <summary>
        /// Guids compare by value and parsing ignores letter case, so the lowercase final hex digit
        /// does not affect matching.
        /// </summary>
        public static readonly Guid SavingNodeAirTId = new Guid("{BCE5CFFF-06E6-41D6-AF77-272B0848457f}");

        public static readonly Guid SavingRibFrostbiteIndexId = new Guid("{B70E0E73-8408-46E3-89B3-C036252A9936}");

        public static readonly Guid SavingRibQId = new Guid("{9DD55FCA-B303-40CE-B5EA-765F0DC09193}");

        public static readonly Guid SavingRibGasConcentrationId = new Guid("{440E0BF8-2F67-4CB3-A6BE-E23A0E917297}");
        
        
        // IUITextModule implementation
        
        public IEnumerable<Guid> TextIds
        {
            get { 
                yield return SavingResultsToModelId; 
                yield return SavingNodeAirTId;
                yield return SavingRibFrostbiteIndexId;
                yield return SavingRibQId;
                yield return SavingRibGasConcentrationId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English, including an unknown language id, gets the Russian
            // text.
            bool english = languageId == EnglishUILanguage.IdValue;
            
            if (textId == SavingResultsToModelId)
            {
                return english ? "Saving results to model" : "Сохранение результатов в схему";
            }

            if (textId == SavingNodeAirTId)
            {
                return english ? "Node air temperature" : "Температура воздуха";
            }

            if (textId == SavingRibFrostbiteIndexId)
            {
                // The Russian label spells out the full name of the index, while the English one
                // is short.
                return english ? "Frostbite index" : "Интегральный показатель условий охлаждения (обморожения) (ИПУОО)";
            }

            if (textId == SavingRibQId)
            {
                return english ? "Air quantity" : "Расход воздуха";
            }

            if (textId == SavingRibGasConcentrationId)
            {
                return english ? "Gas concentration" : "Концентрация газа";
            }
            
            // Ids not listed in TextIds get an empty string rather than null.
            return "";
        }
    }
}
