/*
 * Defines the plan display mode for water pipes, with fixed identifiers for the mode and for its
 * exclusive token. The display name follows the interface language, the description is always
 * Russian, and IsForIndicator is false.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    public class DisplayPipesMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Fireplug and TransitionLocation pass ModeId to HasDisplayModeEnabled and return it as
        /// their CreationModeId. Changing this value therefore moves those templates to a different
        /// mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("95e3c4c8-9f7b-4242-9859-03e6a8c055bf");
        public static readonly Guid ModeExclusiveTokenId = new Guid("4eff5937-f0ec-4679-a3d6-2d756db3c4a9");

        public override Guid Id => ModeId;

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Water pipes" : "Водопроводы";
            }
        }


        public override string Description { get { return "Отображение путей прокладки водопроводов на выработках."; } }

        
        public override string SubCategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RibItemsId);
            }
        }

        public override Guid ExclusiveTokenId
        {
            get
            {
                return ModeExclusiveTokenId;                
            }
        }

        public override bool IsForIndicator
        {
            get { return false; }
        }
    }
}
