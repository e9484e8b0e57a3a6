/*
 * Supplies Russian and English captions and tooltips for the application-wide options page. The
 * texts fall into groups: autosave, update channel, keyboard shortcuts, licence handling, backups,
 * drawing area, and two restart notices. TextIds lists the 23 keys the module answers, and Text
 * resolves each one through a chain of equality checks, so a key is usable only if it appears in
 * both places. Each key is a fixed Guid declared at the bottom of the class.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ShellOptionsFormTextModule : IUITextModule
    {
        #region IUITextModule members

        /// <summary>
        /// Yields 23 ids, and Text has exactly one branch for each of them.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AutosaveId;
                yield return AutosaveIsEnabledId;
                yield return AutosaveIntervalId;
                yield return UpdateTillId;
                yield return StableVersionsId;
                yield return BetaVersionsId;
                yield return AlphaVersionsId;
                yield return StableVersionsTooltipId;
                yield return BetaVersionsTooltipId;
                yield return AlphaVersionsTooltipId;
                yield return ShortcutsId;
                yield return EditId;
                yield return ShortcutIntervalId;
                yield return ShortcutIntervalTooltipId;
                yield return LicenceManagementId;
                yield return ReturnLicenceWhenClosingId;
                yield return RecoveryId;
                yield return CreateBackupsId;
                yield return DrawingAreaId;
                yield return BackgroundColorId;
                yield return NeedRestartId;
                yield return AutoUpdateId;
                yield return NeedRestartAutoUpdateId;
            }
        }

        /// <summary>
        /// The checks run top to bottom and return at the first match. Each Guid appears once, so
        /// the order of the branches does not change any result.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other language id, including one
            // unknown to this module, gets Russian.
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            // Autosave group: the section title, then the labels for the on/off switch and the
            // interval field.
            if (textId == AutosaveId) return uiTexts ? "Автосохранение" : "Autosave";
            if (textId == AutosaveIsEnabledId) return uiTexts ? "Включено:" : "Enabled:";
            if (textId == AutosaveIntervalId) return uiTexts ? "Интервал:" : "Time interval:";

            // Update-channel group: the section title and three channel names, followed by one
            // tooltip per channel describing how early and how thoroughly that channel's builds
            // are checked.
            if (textId == UpdateTillId) return uiTexts ? "Обновление до" : "Update Till";
            if (textId == StableVersionsId) return uiTexts ? "Стабильных версий" : "Stable versions";
            if (textId == BetaVersionsId) return uiTexts ? "Бета-версий" : "Beta versions";
            if (textId == AlphaVersionsId) return uiTexts ? "Альфа-версий" : "Alpha versions";
            if (textId == StableVersionsTooltipId) return uiTexts ? "Стабильные версии программы содержат в себе наименьшее количество ошибок, однако они выходят несколько позже бета-версий." : "The stable versions of RallaTec contain as little code mistakes as possible, but these versions aren't often published.";
            if (textId == BetaVersionsTooltipId) return uiTexts ? "Бета-версии программы выпускаются за некоторое время до выпуска стабильных версий и предназначены для итоговой проверки правильности работы программы." : "The beta versions of RallaTec are published before the stable ones and are intended to make sure that everything works correctly.";
            if (textId == AlphaVersionsTooltipId) return uiTexts ? "Альфа-версии программы выпускаются по мере добавления в программу нового функционала, однако эти версии программы не проходят столь тщательной проверки как бета-версии." : "The alpha versions of RallaTec are published as soon as new functionality is added into the program. But this type of code may contain a lot of mistakes, so one must use RallaTec with caution and make copies of the files.";

            // Shortcut group: the interval label and its tooltip refer to the longest gap allowed
            // between the two presses of a two-key shortcut. The Russian label shortens this to a
            // Δt sign.
            if (textId == ShortcutsId) return uiTexts ? "Сочетания клавиш" : "Shortcuts";
            if (textId == EditId) return uiTexts ? "Настроить" : "Edit";
            if (textId == ShortcutIntervalId) return uiTexts ? "Δt между клавишами:" : "Max interval between keys:";
            if (textId == ShortcutIntervalTooltipId) return uiTexts ? "Максимальный интервал времени в миллисекундах между нажатиями клавиш в двухбуквенных сочетаниях." : "The maximum time interval between key strokes in two-key shortcuts.";

            // Licence group, with a single option that returns the client licence when the
            // application closes.
            if (textId == LicenceManagementId) return uiTexts ? "Управление лицензией" : "License Management";
            if (textId == ReturnLicenceWhenClosingId) return uiTexts ? "Возвращать клиентскую лицензию при закрытии программы" : "Return the current license when closing the application";

            // Recovery group, with a single option that backs up each model as it is opened.
            if (textId == RecoveryId) return uiTexts ? "Восстановление" : "Recovery";
            if (textId == CreateBackupsId) return uiTexts ? "Создавать резервные копии открываемых моделей" : "Create backups of the models you open";

            // Drawing-area group, holding only the background colour label.
            if (textId == DrawingAreaId) return uiTexts ? "Область рисования" : "Drawing area";
            if (textId == BackgroundColorId) return uiTexts ? "Цвет фона:" : "Background:";

            // There are two separate restart notices: this one tells the user an update needs a
            // relaunch, and NeedRestartAutoUpdateId tells them that changed settings take effect
            // after a relaunch.
            if (textId == NeedRestartId) return uiTexts ? "Обновление произойдет при следующем запуске программы" : "Needs a relaunch to download an update";

            // The autoupdate label and its restart notice are resolved here, after the general
            // restart notice.
            if (textId == AutoUpdateId) return uiTexts ? "Автообновление " : "Autoupdate";
            if (textId == NeedRestartAutoUpdateId) return uiTexts ? "Изменения вступят в силу после перезапуска " : "The changes will take effect after the relaunch";
            // Any id not handled above gives an empty string instead of an exception.
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        /// <summary>
        /// The identifiers are grouped the same way as the branches in Text. Their declaration
        /// order has no effect, because each initializer stands alone.
        /// </summary>
        public static readonly Guid AutosaveId = new Guid("f13c0203-130b-42e0-b010-8891c4a0aed8");
        public static readonly Guid AutosaveIsEnabledId = new Guid("1528acd4-3a4f-44a0-9109-adc1119035bb");
        public static readonly Guid AutosaveIntervalId = new Guid("4318a9c6-e7b1-4843-9ccc-42b75d08b23c");

        public static readonly Guid UpdateTillId = new Guid("1533d2ee-2d4c-443c-aeeb-bd3e2e891835");
        public static readonly Guid StableVersionsId = new Guid("22f0ee33-5578-4312-b2b6-a9d9949207cd");
        public static readonly Guid BetaVersionsId = new Guid("9c5d8fea-8663-4441-9a80-eeb8969e90a8");
        public static readonly Guid AlphaVersionsId = new Guid("c0efe636-7c60-40e7-b155-4ee3811b982d");
        public static readonly Guid StableVersionsTooltipId = new Guid("9f73a00e-b3ce-4330-ad9f-11ec34f330ec");
        public static readonly Guid BetaVersionsTooltipId = new Guid("8e1c975c-ab1a-4e93-96c4-4ae083df0af4");
        public static readonly Guid AlphaVersionsTooltipId = new Guid("db2339a6-ea9d-4ad4-b38f-03542af10616");

        public static readonly Guid ShortcutsId = new Guid("c194f125-c9db-4487-94fd-e197eb9f2624");
        public static readonly Guid EditId = new Guid("d0b37df6-5d38-4961-bc71-6676e25267d3");
        public static readonly Guid ShortcutIntervalId = new Guid("0cb305a9-97ca-4727-bd8a-6fffada8dc53");
        public static readonly Guid ShortcutIntervalTooltipId = new Guid("6c630cd3-deb6-41e7-b833-36548dc58355");

        public static readonly Guid LicenceManagementId = new Guid("a55510f8-7bc0-4ac9-bbb4-43e401e328e9");
        public static readonly Guid ReturnLicenceWhenClosingId = new Guid("5bf649b4-4dc4-4e76-ac4e-ac500f20f582");

        public static readonly Guid RecoveryId = new Guid("f5378882-9ede-4eb6-a025-6a0c30e92f24");
        public static readonly Guid CreateBackupsId = new Guid("2bb6ea49-759a-4b8a-ad63-73268ae6f9cd");

        public static readonly Guid DrawingAreaId = new Guid("227dd1fe-fe44-485a-b484-8be9750e4daa");
        public static readonly Guid BackgroundColorId = new Guid("66d94461-c775-4b60-b183-abc04a4e6beb");

        /// <summary>
        /// It is declared before NeedRestartId and AutoUpdateId even though TextIds yields it last,
        /// and this has no effect on lookups.
        /// </summary>
        public static readonly Guid NeedRestartAutoUpdateId = new Guid("54f95a19-785e-4ffc-a690-af4c0990f1ec");

        public static readonly Guid NeedRestartId = new Guid("b0fdd434-980e-4597-acd9-7639f461afbc");
        
        public static readonly Guid AutoUpdateId = new Guid("b4550111-a425-421a-bd8c-fe76ec490150");
        #endregion //identifiers
    }
}
