/*
 * Defines the scene panning display mode: once Initialize has run, each activation makes a new
 * PanAlgorithm the current algorithm, which Navigator's mouse and key handlers feed while it is
 * started. The other members return fixed metadata such as identifiers, names, group, category and
 * flags.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Windows.Media;

    public class ScenePanningDisplayMode : SceneDisplayModeBase, IDefaultSceneDisplayMode, ISceneDisplayMode
    {
        /// <summary>
        /// Id returns ModeId and ExclusiveTokenId returns ModeExclusiveTokenId; both are shared by
        /// all instances.
        /// </summary>
        public static readonly Guid ModeId = new Guid(0x7713c15c, 0x3f19, 0x457c, 0x81, 13, 0x2f, 0xa7, 0x2c, 0x97, 200, 0xe8);
        public static readonly Guid ModeExclusiveTokenId = new Guid(0x9cb7a5bd, 0x5de9, 0x4117, 0xb6, 0x7b, 0x25, 0x6f, 9, 0xa4, 0x4d, 250);

        public override void Initialize()
        {
            // Only subscribes: activations before Initialize create no algorithm, and calling
            // Initialize twice adds a second handler.
            base.OnActivation += (o, e) => IoC.Algorithm.Current = new PanAlgorithm();
        }

        public override Guid Id =>
            ModeId;

        /// <summary>
        /// English name when the language is English, otherwise the Russian one.
        /// </summary>
        public override string DisplayName =>
            (IoC.LanguageIsEnglish ? "Scene panning" : "Перемещение схемы");

        public override string Description =>
            "";

        public override string GroupName =>
            IoC.Language.Text(CommonUITextModule.CommonId);

        public override double GroupIndex =>
            1.0;

        public override ImageSource GroupIcon =>
            null;

        /// <summary>
        /// A new Guid with the same value is built on each read.
        /// </summary>
        public override Guid CategoryId =>
            new Guid(0x6311b78b, 0xc3f7, 0x42a9, 0xa7, 0x99, 0x65, 8, 0xd9, 0x13, 0xec, 0xd1);

        public override bool IsUIVisible =>
            false;

        public override string CategoryName =>
            "Режимы работы";

        public override double CategoryIndex =>
            0.0;

        public override string SubCategoryName =>
            "";

        public override ImageSource LargeCategoryIcon =>
            null;

        public override Guid ExclusiveTokenId =>
            ModeExclusiveTokenId;

        public bool IsSchemaEditingMode =>
            false;

        public double PriorityIndex =>
            0.0;

        public override bool IsForIndicator =>
            false;
    }
}
