/*
 * Display mode that marks pendent end nodes; PendentRibEndNodePreRenderTemplate draws its mark
 * only while this mode's Id is enabled on the scene. Activating it also enables the display mode
 * identified by DisplayRibEndNodeModeId.
 */
using BRASAREX.WelmeRen.Common;
using System;


namespace BRASAREX
{
    class DisplayPendentNodesMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("e8bba4f6-1920-4059-8d9d-74dbe2fb7f7f");

        public static readonly Guid ModeExclusiveTokenId = new Guid("753dbdc0-6cc5-4433-9ee2-98ae293814f3");

        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayPendentNodesMode()
        {
            // Runs on every activation, so the end-node mode is turned on again even if it was
            // switched off while this mode stayed active.
            OnActivation += (o, e) =>
            {
                Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
            };
        }

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pendent end nodes";
                return "Висячие вершины";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Highlights all end nodes that have only one adjacent airway.";
                // PendentRibEndNodePreRenderTemplate also counts nodes with no adjacent airway and
                // skips nodes that have atmosphere.
                return "Подсветка тех узлов, которые соединены только с одной выработкой.";
            }
        }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibEndNodesId); } }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// False here, unlike the number, name and description modes, which report true.
        /// </summary>
        public override bool IsForIndicator => false;
    }
}
