/*
 * An airways indicator mode for rib end node numbers. Activation also enables the mode whose id is
 * DisplayRibEndNodeModeId, and OrderIndex 0 places it before the elevation (1) and XY (2) modes.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class DisplayRibEndNodeNumbersMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("76fb91b4-a45d-4ac5-a306-97bce2e84c60");

        public static readonly Guid ModeExclusiveTokenId = new Guid("11f9e780-163c-4b19-b867-2f99e4be2a31");

        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayRibEndNodeNumbersMode()
        {
            // Enabling the shared rib end node mode is attached per instance in the constructor,
            // not in an Initialize override.
            OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id { get { return ModeId; } }

        public override double OrderIndex { get { return 0; } }

        public override string DisplayName
        {
            // The text is chosen on every read from IoC.LanguageIsEnglish, so it follows the
            // current language flag.
            get { return IoC.LanguageIsEnglish ? "Numbers" : "Номера"; }
        }

        public override string Description
        {
            get { return IoC.LanguageIsEnglish ? "Displays end nodes' numbers." : "Отображение номеров у вершин выработок."; }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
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
