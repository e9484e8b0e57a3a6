/*
 * Supplies the routes section's UI strings in English or Russian, keyed by fixed Guids. TextIds
 * registers the ids, and Text maps an id and a language to a string through a chain of id checks.
 * Adding a string needs a new field, an entry in TextIds and a branch in Text. RouteVM uses
 * several of these ids for its no-party entry and its validation messages, and
 * RoutesPositionRedactorSectionVM uses one to ask before deleting a route.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    internal class RoutesPositionRedactorSectionText : IUITextModule
    {
        /// <summary>
        /// Text of this id becomes the section's DisplayName in RoutesPositionRedactorSection.
        /// </summary>
        public static readonly Guid TitleId = new Guid("c4a02f8f-6427-4b87-924c-967f27aaa573");
        public static readonly Guid AccidentPathsId = new Guid("62228318-6af1-4b30-a6f5-ad0f7885b757");
        public static readonly Guid DepartmentNameId = new Guid("ae081eed-a6c5-4e12-ad0d-7060357cd660");
        public static readonly Guid DeleteId = new Guid("7a88bc41-ef4f-4f0b-9fa6-7e7027a8ba49");
        public static readonly Guid DepartmentNameWatermarkId = new Guid("aa6dab9a-3b5f-4f9c-844a-ac0069ea3a58");
        public static readonly Guid RoutesAndTasksId = new Guid("bc5cc749-cab7-41a4-bba5-1aa3f385eff5");
        public static readonly Guid EditId = new Guid("d7511286-fc0c-461c-b69c-4a3c925508ae");
        /// <summary>
        /// RouteVM returns this as the validation error for RescueParty when a real row has no
        /// party.
        /// </summary>
        public static readonly Guid DepartmentNameIsEmptyId = new Guid("8866afa0-cbe1-4b7f-aaec-c46b2d003f32");
        /// <summary>
        /// RouteVM returns this as the validation error for Route when a real row has no route
        /// text.
        /// </summary>
        public static readonly Guid RoutesIsEmptyId = new Guid("37063f69-dbb0-4ee6-b5db-3b6471ffbb9a");
        /// <summary>
        /// First part of the deletion question; RemoveRoute may append the party name in quotes and
        /// then adds a question mark.
        /// </summary>
        public static readonly Guid ConfirmationDeleteId = new Guid("c93dd60f-fc92-4653-8364-47077282b3e1");
        public static readonly Guid RescuePartiesId = new Guid("315b4e3b-6153-470a-8f41-3826eea40712");
        /// <summary>
        /// Display name of the no-party entry that heads each RouteVM's list of choices.
        /// </summary>
        public static readonly Guid RescuePartyIsEmptyId = new Guid("06d32943-dede-4581-9162-8a84e3c72d36");

        /// <summary>
        /// Yields each of the twelve ids declared above, in a slightly different order from the
        /// field declarations.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return AccidentPathsId;
                yield return DeleteId;
                yield return DepartmentNameId;
                yield return DepartmentNameWatermarkId;
                yield return RoutesAndTasksId;
                yield return EditId;
                yield return DepartmentNameIsEmptyId;
                yield return RoutesIsEmptyId;
                yield return ConfirmationDeleteId;
                yield return RescuePartiesId;
                yield return RescuePartyIsEmptyId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English falls through to the Russian strings.
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
                return isEnglishLanguage ? "Routes and tasks" : "Маршруты движения и задания";

            if (textId == AccidentPathsId)
                return isEnglishLanguage
                    ? "Movement routes of VGSV branches and tasks:"
                    : "Маршруты движения отделений ВГСВ и задания:";

            if (textId == DeleteId)
                return isEnglishLanguage ? "Delete line" : "Удалить строку";

            if (textId == DepartmentNameId)
                return isEnglishLanguage ? "Department name" : "Отделения";

            if (textId == DepartmentNameWatermarkId)
                return isEnglishLanguage ? "Enter department name" : "Укажите наименование отделения";

            if (textId == RoutesAndTasksId)
                return isEnglishLanguage ? "Department routes and tasks" : "Маршруты движения отделений и задания";

            if (textId == EditId)
                return isEnglishLanguage ? "Edit" : "Редактировать";

            // Validation message shown when no department is chosen on a row.
            if (textId == DepartmentNameIsEmptyId)
                return isEnglishLanguage
                    ? "Department name can't be empty."
                    : "Наименование отделения не может быть пустым значением.";

            if (textId == RoutesIsEmptyId)
                return isEnglishLanguage
                    ? "Department routes and tasks can't be empty."
                    : "Маршруты движения отделения и задания не могут быть пустым значением.";

            // With the name appended this can read, for example, "Delete route for department
            // 'Team 1'?".
            if (textId == ConfirmationDeleteId)
                return isEnglishLanguage ? "Delete route for department" : "Удалить маршрут для отделения";

            if (textId == RescuePartiesId)
                return isEnglishLanguage ? "Rescue parties" : "Отряды спасателей";

            if (textId == RescuePartyIsEmptyId)
                return isEnglishLanguage ? "Not selected" : "Не выбрано";

            // Ids not matched above yield an empty string.
            return "";
        }
    }
}
