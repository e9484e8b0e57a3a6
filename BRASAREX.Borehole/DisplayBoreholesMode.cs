/*
 * Scene display mode that switches the drawing of boreholes on or off, enabled by default and
 * listed under the nodes sub-category, with its name chosen by the interface language.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Borehole {
    internal class DisplayBoreholesMode : NodesDisplayMode {

        /// <summary>
        /// Static so other code can refer to this mode without an instance; Id returns it.
        /// </summary>
        public static readonly Guid ModeId = new Guid( "8e5fd6c3-9386-4d7a-a17b-76d281058449" );
        public static readonly Guid ModeExclusiveTokenId = new Guid( "d1240035-068b-4420-92f5-0232d167f365" );

        public override bool IsEnabledByDefault {
            get { return true; }
        }

        public override Guid Id {
            get { return ModeId; }
        }

        public override string DisplayName {
            get { return !IoC.LanguageIsEnglish ? "Скважины" : "Boreholes"; }
        }

        public override string Description {
            get { return "Включение или отключение отображения буровых скважин."; }
        }

        public override string SubCategoryName {
            get { return IoC.Language.Text( CommonUITextModule.NodesId ); }
        }

        public override Guid ExclusiveTokenId {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator {
            get { return false; }
        }
    }
}
