using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Режим для отключения всех отображаемых индикаторов.
    /// </summary>
    public class TurnOffAllIndicatorsDisplayMode : SceneDisplayModeBase, IDefaultSceneDisplayMode
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid ModeId = new Guid("cd6a6470-3cb5-4592-a386-5f7ba14e2b0f");

        /// <summary>
        /// Эксклюзивный токен для режимов отображения объектов на выработках.
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("54f3fbce-0708-4ed8-9dfb-aeaed59ad802");

        /// <inheritdoc />
        public override Guid Id => ModeId;

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Turn off all indicators" : "Отключение всех индикаторов";

        /// <inheritdoc />
        public override string Description => "";

        /// <inheritdoc />
        public override string GroupName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <inheritdoc />
        public override double GroupIndex => 1.0;

        /// <inheritdoc />
        public override System.Windows.Media.ImageSource GroupIcon => null;

        /// <inheritdoc />
        public override Guid CategoryId { get; } = new Guid("6311b78b-c3f7-42a9-a799-6508d913ecd1");

        /// <inheritdoc />
        public override bool IsUIVisible => false;

        /// <inheritdoc />
        public override string CategoryName => "Режимы работы";

        /// <inheritdoc />
        public override double CategoryIndex => 0.0;

        /// <inheritdoc />
        public override string SubCategoryName => "";

        /// <inheritdoc />
        public override System.Windows.Media.ImageSource LargeCategoryIcon => null;

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public bool IsSchemaEditingMode => false;

        /// <inheritdoc />
        public double PriorityIndex => 0.0;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
