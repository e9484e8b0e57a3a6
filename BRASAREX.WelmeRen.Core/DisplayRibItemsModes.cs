using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Режим 'Фоновые изображения'.
    /// </summary>
    public class DisplayBackgroundMode : NodesDisplayMode
    {
        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("6ec5aa70-ed00-41f0-a021-e6fa318e3e5b");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на вершинах.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("72bee12d-679a-4d76-86d8-50a592e00ddc");

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Background" : "Фоновые изображения";

        /// <inheritdoc />
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displays all the background images."
                : "Включение или отключение отображения фоновых изображений.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }

    /// <summary>
    /// Режим 'Перемычки'.
    /// </summary>
    public class DisplayBulkheadsMode : RibItemsDisplayMode
    {
        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("db656f0b-153b-4bda-b5d3-43d8640f3a69");

        /// <summary>
        /// Эксклюзивный токен для режима отображения перемычек.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("0de3ef36-5fd1-4970-865f-db1bef8d48a2");

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Bulkheads" : "Перемычки";

        /// <inheritdoc />
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displays all bulkheads."
                : "Включение или отключение отображения перемычек на выработках.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator { get; } = false;

        /// <inheritdoc />
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default two-key shortcut is D then W. It uses ModeId as the shell command
            // identifier, so the shortcut toggles this mode.
            yield return new KeyboardShortcut() { ShellCommandId = ModeId, FirstKey = Key.D, SecondKey = Key.W };
        }
    }

    /// <summary>
    /// Режим 'Общие объекты на выработках'.
    /// </summary>
    public class DisplayGeneralRibItemMode : RibItemsDisplayMode
    {
        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("dc80c305-c36e-44b1-a926-9d4b77010fef");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на выработках.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6c62f43b-3693-48cd-9924-15bef9e5ab02");

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Common equipment" : "Общие объекты на выработках";

        /// <inheritdoc />
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displays the equipment from the Common category."
                : "Включение или отключение отображения всех объектов на выработках из категории 'Общие'.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }

    /// <summary>
    /// Режим отображения конечных вершин.
    /// </summary>
    public class DisplayRibEndNodesMode : AirwaysDisplayMode
    {
        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "End nodes" : "Конечные вершины";

        /// <inheritdoc />
        public override string Description => IoC.LanguageIsEnglish ? "Displays airways' end nodes." : "Включение или отключение отображения конечных вершин выработок.";

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodesId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;

        /// <inheritdoc />
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default two-key shortcut is D then V. It toggles end-node display through
            // ModeId.
            yield return new KeyboardShortcut() { ShellCommandId = ModeId, FirstKey = Key.D, SecondKey = Key.V };
        }

        /// <summary>
        /// End nodes stay enabled in the minimal display.
        /// </summary>
        public override bool IsEnabledForMinimalDisplay => true;

        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        /// <summary>
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6ad63d50-77d2-4e5f-9b3f-1e9df94cc28e");
    }

    /// <summary>
    /// Режим 'Вентиляторы'.
    /// </summary>
    public class DisplayFansModes : RibItemsDisplayMode
    {
        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("0d23fa1c-dbcb-412b-b5e4-573459e656fa");

        /// <summary>
        /// Эксклюзивный токен для режима отображения вентиляторов.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("839291ba-6ed0-43f3-a30a-533c7f9f7915");

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.Language.Text(CommonUITextModule.FansId);

        /// <inheritdoc />
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displays fans."
                : "Включение или отключение отображения вентиляторов.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
