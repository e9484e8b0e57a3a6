/*
 * Display mode for the descriptions of objects on airways; while it is enabled,
 * RibItemDescriptionIndicator.IsDisplayed returns true for every rib item. It derives from
 * RibItemsDisplayMode, not AirwaysDisplayMode like the number and name modes.
 */
using BRASAREX.WelmeRen.Common;
using System;


namespace BRASAREX
{
    class DisplayRibItemDescriptionMode : RibItemsDisplayMode
    {
        public static readonly Guid ModeId = new Guid("c0913011-5983-4f90-b7d6-9e2512314d97");

        public static readonly Guid ModeExclusiveTokenId = new Guid("3680ca46-6c02-4a94-9652-0f50cf767b1d");

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Descriptions";
                return "Описания";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Displays the equipment's descriptions.";
                return "Отображение описаний у объектов на выработках.";
            }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Set once by the initializer when the instance is built, unlike the airway modes that
        /// call IoC.Language.Text on each read, so later reads return the text resolved at
        /// construction.
        /// </summary>
        public override string SubCategoryName { get; } = IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        public override bool IsForIndicator => true;

    }
}
