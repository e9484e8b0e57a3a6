/*
 * Defines the display mode for vertical airways: on by default, used for indicators, and
 * identified by ModeId together with its own exclusive token. Both vertical-section templates test
 * ModeId for visibility and report it as their creation mode.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

public class DisplayVerticalAirwaysMode : RibItemsDisplayMode
{
    public static readonly Guid ModeId = new Guid("c7f204ac-2ec7-496a-8617-1aceeffb7ced");
    public static readonly Guid ModeExclusiveTokenId = new Guid("567a551b-eb54-4b80-93d9-261b2ba29f72");

    public override bool IsEnabledByDefault => true;

    public override Guid Id => ModeId;

    public override string DisplayName => IoC.LanguageIsEnglish ? "Vertical Airways" : "Вертикальные выработки";

    public override string Description => (IoC.LanguageIsEnglish ? "Displays vertical airways on the schema." : "Включение или отключение отображения всех объектов на выработках из категории 'Вертикальные выработки'.");

    public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);

    public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

    public override bool IsForIndicator => true;
}
