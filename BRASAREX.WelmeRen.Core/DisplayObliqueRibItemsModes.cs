using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{

    /// <summary>
    /// Режим 'Косоугольная проекция для остальных объектов'.
    /// </summary>
    public class ObliqueProjectionRibItemMode : ProjectionDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("07c430a3-43e2-4162-aa0b-fb880400941b");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на выработках.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6c62f43b-3693-48cd-9924-15bef9e5ab02");

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Oblique" : "Косоугольная";

        /// <inheritdoc />
        public override string Description => null;

        /// <inheritdoc />
        public override Guid CategoryId { get; } = new Guid("62518ce8-397f-4aa1-89f7-3492c7dba774");

        /// <inheritdoc />
        public override string CategoryName => IoC.LanguageIsEnglish ? "Oblique" : "Косоугольная";

        /// <inheritdoc />
        public override double CategoryIndex { get; } = 1.1;

        /// <inheritdoc />
        public override ImageSource LargeCategoryIcon { get; }

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.ProjectionTextId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override string CategorySizeDefinition => "Middle, Middle, Small";

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }

    /// <summary>
    /// Режим 'Прямоугольная проекция для остальных объектов'.
    /// </summary>
    public class ParallelProjectionRibItemMode : ProjectionDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("409dfd0f-0a0e-4ad1-877d-a94bd56c29f8");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на выработках.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6c62f43b-3693-48cd-9924-15bef9e5ab02");

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Parallel" : "Прямоугольная";

        /// <inheritdoc />
        public override string Description => null;

        /// <inheritdoc />
        public override Guid CategoryId { get; } = new Guid("ff0e94a1-4105-48c6-a610-45636a279eb3");

        /// <inheritdoc />
        public override string CategoryName => IoC.LanguageIsEnglish ? "Parallel" : "Прямоугольная";

        /// <inheritdoc />
        public override double CategoryIndex { get; } = 1.2;

        /// <inheritdoc />
        public override ImageSource LargeCategoryIcon { get;}

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.ProjectionTextId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override string CategorySizeDefinition => "Middle, Middle, Small";

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }

    /// <summary>
    /// Режим 'Проекция по выработанным настройкам'.
    /// </summary>
    public class SettingsProjectionRibItemMode : ProjectionDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("f8dfea94-71b9-45de-b664-4e5ebe16da73");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на выработках.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6c62f43b-3693-48cd-9924-15bef9e5ab02");

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Settings" : "Настройки";

        /// <inheritdoc />
        public override string Description => null;

        /// <inheritdoc />
        public override Guid CategoryId { get; } = new Guid("d1c91709-144a-4b1d-9e4e-b961979150bb");

        /// <inheritdoc />
        public override string CategoryName => IoC.LanguageIsEnglish ? "Settings" : "Настройки";

        /// <inheritdoc />
        public override double CategoryIndex { get; } = 1.3;

        /// <inheritdoc />
        public override ImageSource LargeCategoryIcon { get; }

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.ProjectionTextId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override string CategorySizeDefinition => "Middle, Middle, Small";

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
