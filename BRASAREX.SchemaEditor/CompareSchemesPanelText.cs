/*
 * Supplies English or Russian labels for the compare-schemes panel, each keyed by a fixed Guid.
 * TextIds lists the seven ids served here. Text maps one id plus a language id to a string. The
 * panel's constructor reads five of these labels through IoC.Language.Text: all, new, changed,
 * deleted and not found. The class keeps no state, so its members can be called in any order.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class CompareSchemesPanelText : IUITextModule
    {
        /// <summary>
        /// Each id is matched only by equality in Text, so changing a value detaches its label from
        /// every caller that uses the old Guid.
        /// </summary>
        public static readonly Guid ObjectsId = new Guid("7c5c8651-1f4c-46c4-83a6-ef5b93ad7c4c");
        public static readonly Guid ObjectsTypeId = new Guid("5d943387-fcb6-4abd-b287-a6edcaec5ff3");
        public static readonly Guid AllObjectsId = new Guid("782f4b1f-bcbd-4613-8814-30bd07655182");
        public static readonly Guid NewObjectsId = new Guid("ebd91c97-94a9-4592-ba4e-35c6577ee682");
        public static readonly Guid ChangedObjectsId = new Guid("5b5e38d3-3df2-4671-b2f0-e8ac83a0f08e");
        public static readonly Guid DeletedObjectsId = new Guid("5fe79998-1ce7-43b7-8738-52d4bd38908b");
        public static readonly Guid ObjectsNotFoundId = new Guid("ce1387b7-d7a6-463c-be29-469e81abb496");

        /// <summary>
        /// An iterator: each enumeration runs the yields again and produces the same seven ids in
        /// declaration order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ObjectsId;
                yield return ObjectsTypeId;
                yield return AllObjectsId;
                yield return NewObjectsId;
                yield return ChangedObjectsId;
                yield return DeletedObjectsId;
                yield return ObjectsNotFoundId;
            }
        }


        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id gives English text, and any other language id falls to
            // the Russian label.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;


            if (textId == ObjectsId)
            {
                return isEnglish ? "Objects:" : "Объекты:";
            }

            if (textId == ObjectsTypeId)
            {
                return isEnglish ? "Type:" : "Тип:";
            }

            if (textId == AllObjectsId)
            {
                return isEnglish ? "All" : "Все";
            }

            if (textId == NewObjectsId)
            {
                return isEnglish ? "New" : "Новые";
            }

            if (textId == ChangedObjectsId)
            {
                return isEnglish ? "Changed" : "Измененные";
            }

            if (textId == DeletedObjectsId)
            {
                return isEnglish ? "Deleted" : "Удаленные";
            }

            if (textId == ObjectsNotFoundId)
            {
                return isEnglish ? "Objects not found" : "Объекты не найдены";
            }

            // An id not among the seven gives an empty string rather than an error.
            return "";
        }
    }
}
