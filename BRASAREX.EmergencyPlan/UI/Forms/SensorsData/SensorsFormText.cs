/*
 * Supplies the sensor form's Russian and English interface strings, each keyed by a fixed Guid Id.
 * The public fields are the keys that the view models pass to IoC.Language.Text. TextIds lists
 * them for the language service, and Text maps an Id and a language Id to a string through a chain
 * of equality checks that returns on the first match. Adding a string takes a new field, a yield
 * in TextIds and a branch in Text.
 */
namespace BRASAREX.EmergencyPlan.UI.Forms.SensorsData
{
    using System;
    using System.Collections.Generic;

    using BRASAREX.WelmeRen.Common;

    /// <exclude />
    internal class SensorsFormText : IUITextModule
    {
        #region Public Fields
        /// <summary>
        /// Each Id is matched by value in Text, so two fields must never share a Guid, or the later
        /// branch would be unreachable.
        /// </summary>
        public static readonly Guid TitleId = new Guid("4eea7d9a-00d7-40b7-a37d-5988c2e7437d");
        public static readonly Guid SensorNameId = new Guid("24c71e3a-5955-4c02-912d-000166afe7a2");
        public static readonly Guid SensorNameWaterMarkId = new Guid("86857721-22ab-4a2c-b390-460cfc55c9b2");
        public static readonly Guid SensorTagId = new Guid("d2e0ef46-2200-4f58-8440-53fe791593f1");
        public static readonly Guid SensorTagWaterMarkId = new Guid("402dcf9f-1fca-4fcd-bb55-de5edb98dd08");
        public static readonly Guid SensorValuesId = new Guid("165fd59a-85b5-448b-aa8e-0a1b538019db");
        public static readonly Guid SensorValueId = new Guid("cb18e790-9f40-46a3-99c0-704b1b12851c");
        public static readonly Guid SensorValueDescriptionId = new Guid("b4209cb5-1a65-4fcf-a6c2-c52d31fcc992");
        /// <summary>
        /// This Id is written in upper case, but Guid parsing ignores case, so it compares equal to
        /// the value produced by any lower-case spelling.
        /// </summary>
        public static readonly Guid SensorStatusId = new Guid("84FEBE4D-B934-4E92-8627-C3A88D190BA3");
        public static readonly Guid SensorValueWaterMarkId = new Guid("2573e2ab-49ef-4a43-b51b-6c629c611306");
        public static readonly Guid SensorValueDescriptionWaterMarkId = new Guid("22c14d60-93cf-45ef-b38a-cbe2f0aebd76");
        public static readonly Guid CreateId = new Guid("9c4b3fe6-b8cb-4d16-bea0-3e7dbd76bfa3");
        public static readonly Guid SearchId = new Guid("de9f3e6a-0106-4dd6-a443-f6e62bc9498c");
        public static readonly Guid SensorOperatorId = new Guid("e70645aa-76dd-442c-a255-0185e32dd250");
        public static readonly Guid DeleteTooltipId = new Guid("d76d1cd0-83bd-473f-a4cf-052db9ef4ae5");
        public static readonly Guid DeleteSensorTooltipId = new Guid("b581cb0d-f2a5-4f78-a7ab-4372aa1992fd");
        /// <summary>
        /// SensorVM's error indexer returns this text only for a created event whose SensorName is
        /// empty, which includes a stored name of "-".
        /// </summary>
        public static readonly Guid EventNameIsMandatoryId = new Guid("7ba41fdd-5eb4-4d51-b7fc-24c046bc5b18");
        /// <summary>
        /// Used by SensorsFormVM.RemoveSensor for events, while ConfirmationDeleteSensorId below is
        /// used by SensorVM.RemoveSensorValue for value rows.
        /// </summary>
        public static readonly Guid ConfirmationDeleteId = new Guid("375f5c00-0e05-4d8b-bbef-b3e9f326c683");
        /// <summary>
        /// These two label the operator choices that SensorVM stores as 0 for AND and 1 for OR.
        /// </summary>
        public static readonly Guid AndId = new Guid("ef1e1c35-f602-4fc4-b4ab-e4ef2fd0d6e2");
        public static readonly Guid OrId = new Guid("475a99fb-d12c-4d27-9ecf-1231cdd396c0");
        public static readonly Guid ConfirmationDeleteSensorId = new Guid("5fd07a9c-ed67-44f0-83c2-709595baba6b");
        #endregion

        #region IUITextModule Members
        /// <exclude />
        public IEnumerable<Guid> TextIds
        {
            // Every Id handled by Text must also be listed here to be registered with the language
            // service.
            get
            {
                // The yield order here differs from the field order, for example SensorStatusId
                // comes after SearchId. Text matches by value, so the order does not change which
                // string an Id gets.
                yield return TitleId;
                yield return SensorNameId;
                yield return SensorNameWaterMarkId;
                yield return SensorTagId;
                yield return SensorTagWaterMarkId;

                yield return SensorValuesId;
                yield return SensorValueId;
                yield return SensorValueDescriptionId;

                yield return SensorValueWaterMarkId;
                yield return SensorValueDescriptionWaterMarkId;

                yield return CreateId;
                yield return SearchId;
                yield return SensorStatusId;
                yield return SensorOperatorId;

                yield return DeleteTooltipId;
                yield return DeleteSensorTooltipId;
                yield return EventNameIsMandatoryId;
                yield return ConfirmationDeleteId;
                // The list is rebuilt by the iterator on each enumeration, so every reader sees
                // the full set of Ids.
                yield return AndId;
                yield return OrId;
                yield return ConfirmationDeleteSensorId;
            }
        }
        /// <exclude />
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var isEn = languageId == EnglishUILanguage.IdValue;
            // The English title carries a trailing space.
            if (textId == TitleId) return  !isEn ? "Датчики" : "Sensors ";
            // Every branch picks the Russian text first, so an unknown or unset language Id gets
            // Russian rather than an empty string.
            if (textId == SensorNameId) return !isEn ? "Название мероприятия" : "Event name";
            if (textId == SensorNameWaterMarkId) return !isEn ? "Укажите название мероприятия" : "Enter event name";
            if (textId == SensorTagId) return !isEn ? "Тег" : "Tag";
            if (textId == SensorTagWaterMarkId) return !isEn ? "Укажите тег" : "Enter tag";


            if (textId == SensorValuesId) return !isEn ? "Настройка датчиков" : "Sensors settings";
            if (textId == SensorValueId) return !isEn ? "Значение" : "Value";
            if (textId == SensorValueDescriptionId) return !isEn ? "Описание" : "Description";
            if (textId == SensorValueWaterMarkId) return !isEn ? "Укажите значение" : "Enter value";
            if (textId == SensorValueDescriptionWaterMarkId) return !isEn ? "Укажите описание" : "Enter description";


            if (textId == CreateId) return !isEn ? "Создать" : "Create";
            if (textId == SearchId) return !isEn ? "Поиск..." : "Search...";
            // This is the label for the manual-control flag that SensorVM exposes as
            // SensorHandValue.
            if (textId == SensorStatusId) return !isEn ? "Ручное управление" : "Manual control";
            if (textId == SensorOperatorId) return !isEn ? "Операция" : "Operator";

            if (textId == DeleteTooltipId) return !isEn ? "Удалить мероприятие" : "Delete event";
            // The value-row delete tooltip and ConfirmationDeleteSensorId return the same words,
            // just as the event delete pair does.
            if (textId == DeleteSensorTooltipId) return !isEn ? "Удалить датчик" : "Delete sensor";
            if (textId == EventNameIsMandatoryId) return !isEn ? "Название мероприятия не может быть пустым значением." : "Event name can't be empty.";
            // The delete confirmation shares its wording with the delete tooltip; callers append
            // the name and "?".
            if (textId == ConfirmationDeleteId) return !isEn ? "Удалить мероприятие" : "Delete event";

            // Only these labels change with the language. The operator is stored as a number, so
            // switching language does not alter a saved AND or OR.
            if (textId == AndId) return !isEn ? "И" : "AND";
            if (textId == OrId) return !isEn ? "ИЛИ" : "OR";
            // For Russian, with tag "T1", SensorVM builds the prompt "Удалить датчик 'T1'?" from
            // this text.
            if (textId == ConfirmationDeleteSensorId) return !isEn ? "Удалить датчик" : "Delete sensor";

            // Ids not listed in TextIds return an empty string.
            return "";
        }
        #endregion
    }
}
