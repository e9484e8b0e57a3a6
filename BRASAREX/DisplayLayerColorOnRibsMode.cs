/*
 * Declares the airways display mode that fills each airway with the colour of its layer. It has
 * fixed identifiers and bilingual texts, and it is kept out of the indicator.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Внутренняя закраска выработок в цвет того пласта, к которому они относятся.
    /// </summary>
    internal class DisplayLayerColorOnRibsMode : AirwaysDisplayMode
    {
        #region Fields

        /// <summary>
        /// Id returns this value, so other code can turn the mode on through the scene without an
        /// instance, as BackgroundEditAlgorithm does with its own mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("018ebb7c-ae36-4298-8e5f-adf3c521fe38");
        /// <summary>
        /// The base class takes this value through ExclusiveTokenId.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion // Fields

        #region Properties

        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Layer's color inside" : "Цвет слоя внутри";
            }
        }

        public override string Description
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Paints airways in the colors of their layers."
                                             : "Внутренняя закраска выработок в цвет того слоя, к которому они относятся."; 
            }
        }

        public override string SubCategoryName
        {
            get
            {
                // The subcategory text comes from the shared language module, so it follows the
                // current language like the inline texts do.
                return IoC.Language.Text(CommonUITextModule.RibsId);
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
            get
            {
                // Always false, so the mode is never offered for the indicator.
                return false;
            }
        }
        #endregion // Properties
    }
}
