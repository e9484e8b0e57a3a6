/*
 * An airways indicator mode for the physical X,Y coordinates of rib end nodes. Activation also
 * enables the mode whose id is DisplayRibEndNodeModeId, and OrderIndex 2 places it after the
 * numbers and elevation modes.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class DisplayRibEndNodeXYMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("d6a58c6e-9bfb-4eeb-ac86-2d7ce323eeea");

        public static readonly Guid ModeExclusiveTokenId = new Guid("666028f5-c134-40f3-b70b-fa5b236b4792");

        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayRibEndNodeXYMode()
        {
            // Uses the same id as the other two indicator modes, so activating any of them
            // switches on the shared rib end node display.
            OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id { get { return ModeId; } }

        public override double OrderIndex { get { return 2; } }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Physical coordinates X,Y" : "Физические координаты X,Y"; }
        }

        public override string Description
        {
            get { return IoC.LanguageIsEnglish ? "Displays end nodes' physical coordinates X,Y." : "Отображение физических координат X,Y у вершин выработок."; }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            // Has its own token value, not shared with the numbers or elevation modes.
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
