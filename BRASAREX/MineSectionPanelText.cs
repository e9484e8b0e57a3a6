/*
 * Supplies the mine-section panel's UI strings by id. TextIds lists the ids this module answers,
 * and Text maps each one to an English or Russian string. The English string is chosen when the
 * language id equals EnglishUILanguage.IdValue; any other language id gets the Russian one. Ids
 * not listed here get an empty string.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Windows;




    internal class MineSectionPanelText : IUITextModule
    {
        /// <summary>
        /// Each Guid is the key that Text matches on; changing a value breaks lookups by callers
        /// that still hold the old one.
        /// </summary>
        public static readonly Guid RefreshId = new Guid("ba0ea980-27cb-4aa7-8321-ca25d40a024a");
        public static readonly Guid AddSectionId = new Guid("3657e47f-e864-4ae6-bd8f-06363761cb26");
        public static readonly Guid DeleteSectionId = new Guid("7644e60d-47a9-4416-8eaf-4426f56a5bef");
        public static readonly Guid AttachSelectedRibsId = new Guid("57a6de27-e8dd-4cd6-93e1-5484e90bac2f");
        public static readonly Guid SelectTargetRibsId = new Guid("d49698a6-e128-4e07-bf84-73755afe700b");
        public static readonly Guid DetachRibsId = new Guid("e68614e4-ac0f-4971-accd-c783f1f72996");
        public static readonly Guid EditSectionId = new Guid("b777f5f0-7143-4084-b277-92413e3bb673");
        public static readonly Guid ShowSectionId = new Guid("db5ef0ba-10a4-4e5b-9f2b-df80bda89d92");
        public static readonly Guid DisplaySettingsId = new Guid("78e76055-1c4e-40d4-b9c8-bb89bbe9d616");
        public static readonly Guid SectionNameId = new Guid("5805920b-63df-4aca-aba6-2844564e226b");
        public static readonly Guid CreateReportId = new Guid("4bef025f-4cb9-4525-88b9-874789c88cfe");


        /// <summary>
        /// A lazy iterator that yields the same eleven ids on each enumeration, once each, matching
        /// the eleven ids Text recognises.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RefreshId;
                yield return AddSectionId;
                yield return DeleteSectionId;
                yield return AttachSelectedRibsId;
                yield return SelectTargetRibsId;
                yield return DetachRibsId;
                yield return EditSectionId;             
                yield return DisplaySettingsId;
                yield return SectionNameId;
                yield return ShowSectionId;
                yield return CreateReportId;
            }
        }



        public string Text(Guid textId, Guid languageId)
        {
            // Every language other than English, including unknown language ids, gets the Russian
            // text. Example: Text(DeleteSectionId, EnglishUILanguage.IdValue) returns "Delete";
            // any other language id returns the Russian label.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == RefreshId)
                return isEnglish ? "Refresh" : "Обновить";
            if (textId == AddSectionId)
                return isEnglish ? "Add Section" : "Новый участок";
            if (textId == DeleteSectionId)
                return isEnglish ? "Delete" : "Удалить участок";
            if (textId == AttachSelectedRibsId)
                return isEnglish ? "Attach Selected Airways" : "Привязать выделенные выработки";
            if (textId == SelectTargetRibsId)
                return isEnglish ? "Select Attached Airways" : "Выделить привязанные выработки";
            if (textId == DetachRibsId)
                return isEnglish ? "Detach Selected Airways" : "Отсоединить выделенные выработки";
            if (textId == EditSectionId)
                return isEnglish ? "Edit Properties" : "Редактировать свойства";
            if (textId == DisplaySettingsId)
                return isEnglish ? "Display" : "Вид";
            if (textId == ShowSectionId)
                return isEnglish ? "Show" : "Показать участок";
            if (textId == SectionNameId)
                return isEnglish ? "Display Name" : "Название участка";
            if (textId == CreateReportId)
                return isEnglish ? "Report" : "Отчет";

            // Ids that belong to other modules yield an empty string instead of an exception.
            return "";
        }     
    }
}
