/*
 * Display mode that highlights fans whose performance values are set to zero, listed under the rib
 * items subcategory. Activation also enables the scene display mode with FansDisplayModeId, so the
 * fans themselves are shown while highlighted. Unlike the two end node modes, which go through
 * SceneDisplayModeBase.Scene, this class calls IoC.Scene directly.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode to highlight turned off fans.
    /// </summary>
    internal class DisplayTurnedOffFansMode : AirflowProperties.FanModelDataDisplayMode
    {
        #region Nested types, Constants and Fields

        public static readonly Guid ModeId = new Guid("4E164A3F-258C-4b6d-9DB3-09D9AEFE6738");
        public static readonly Guid ModeExclusiveTokenId = new Guid("D40562FC-40E7-4fb3-830D-5D7B498CB9BE");
        /// <summary>
        /// Id of the fans display mode that the activation handler switches on; it is not used
        /// anywhere else in this class.
        /// </summary>
        public static readonly Guid FansDisplayModeId = new Guid("0D23FA1C-DBCB-412b-B5E4-573459E656FA");

        #endregion

        #region Constructor

        public DisplayTurnedOffFansMode()
        {
            this.OnActivation += delegate { IoC.Scene.EnableDisplayMode(FansDisplayModeId); };
        }

        #endregion

        #region Properties

        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Выключенные вентиляторы"
                    : "Turned off fans";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Подсветка тех вентиляторов, у которых заданы нулевые значения производительности."
                    : "Highlights those fans that have zero performance values set.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibItemsId); } }

        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// Not an indicator; per its description, it highlights fans rather than labelling values.
        /// </summary>
        public override bool IsForIndicator { get { return false; } }

        #endregion
    }
}
