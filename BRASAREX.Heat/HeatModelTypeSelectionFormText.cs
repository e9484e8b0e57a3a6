/*
 * Supplies the Russian and English strings for the form where the user picks the heat model type:
 * the title, the prompt, three type options and the create button. Each string is keyed by a fixed
 * Guid. TextIds enumerates the six keys, and Text maps a key and language Guid to the matching
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatModelTypeSelectionFormText : IUITextModule
    {
        /// <summary>
        /// Callers look up text with these fields. A new key needs an entry in both TextIds and
        /// Text.
        /// </summary>
        public static readonly Guid TitleId = new Guid("1ab8c4aa-994d-4a4c-a9fe-46357cd8a346");
        public static readonly Guid SelectModelTypeId = new Guid("17f0bd7d-fc4a-40c6-91bc-321832375e9a");
        public static readonly Guid DefaultModelTypeId = new Guid("7ba851d6-6772-48c4-95de-a44a366fa37a");
        public static readonly Guid FireModelTypeId = new Guid("9c94db71-60e9-4d62-9725-5c9ced4894d2");
        public static readonly Guid GasEmissionModelTypeId = new Guid("c0c0c842-9244-41d2-bc29-36185b3c57c5");
        public static readonly Guid CreateId = new Guid("e75f288c-36c9-48ae-a696-db4c39748945");

        /// <summary>
        /// Yields the six keys lazily, in declaration order.
        /// </summary>
        public IEnumerable<Guid> TextIds 
        { 
            get
            {
                yield return TitleId; 
                yield return SelectModelTypeId; 
                yield return DefaultModelTypeId; 
                yield return FireModelTypeId; 
                yield return GasEmissionModelTypeId; 
                yield return CreateId; 
            } 
        }

        public string Text(Guid textId, Guid languageId)
        {
			// Only the exact English UI language id selects English; any other id, Guid.Empty
			// included, returns Russian. For example, CreateId with an unknown language gives
			// "Создать".
			bool english = languageId == EnglishUILanguage.IdValue;
			if (textId == TitleId)
			{
				if (!english)
				{
					return "Выбор модели";
				}
				return "Model type selection";
			}
			if (textId == SelectModelTypeId)
			{
				if (!english)
				{
					return "Выберите тип модели:";
				}
				return "Select model type:";
			}
			if (textId == DefaultModelTypeId)
			{
				if (!english)
				{
					return "Задать параметры вручную";
				}
				return "Set settings by hand";
			}
			if (textId == FireModelTypeId)
			{
				if (!english)
				{
					return "Пожар";
				}
				return "Fire";
			}
			if (textId == GasEmissionModelTypeId)
			{
				if (!english)
				{
					return "Газовыделение";
				}
				return "Gas emission";
			}
			if (textId == CreateId)
			{
				if (!english)
				{
					return "Создать";
				}
				return "Create";
			}
			// An unrecognised key returns an empty string rather than null.
			return "";
        }
    }
}
