/*
 * An airways indicator mode that, when activated, also enables the display mode whose id is
 * DisplayRibEndNodeModeId. Its name and description are chosen by IoC.LanguageIsEnglish, and
 * OrderIndex 1 places it second among the three rib end node indicator modes.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class DisplayRibEndNodeElevationMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("fcbe160b-68f0-40fc-8920-8d10ac998889");

        public static readonly Guid ModeExclusiveTokenId = new Guid("6e135e93-3c20-4aac-9db2-00d8bd4dd8b8");

        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayRibEndNodeElevationMode()
        {
            // Subscribed in the constructor, so every instance enables the shared rib end node
            // mode on activation. The Numbers and XY modes use the same id.
            OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id { get { return ModeId; } }

        public override double OrderIndex { get { return 1; } }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Elevations Z" : "Высотные отметки Z"; }
        }

        public override string Description
        {
            get { return IoC.LanguageIsEnglish ? "Displays end nodes' elevations." : "Отображение высотных отметок у вершин выработок."; }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            // Has its own token, distinct from those of the Numbers and XY modes.
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            get
            {
                return true;
            }
        }
    }
}
