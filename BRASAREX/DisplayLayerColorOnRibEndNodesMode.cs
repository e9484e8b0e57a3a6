/*
 * Defines a display mode for airways that colors each airway end node with the color of its layer.
 * It is off by default. On activation it also switches on the separate end-node display mode, so
 * the nodes it colors are actually drawn. The mode identifies itself to the scene with two fixed
 * identifiers: ModeId, and a separate exclusive token. Its labels switch between English and
 * Russian according to IoC.LanguageIsEnglish.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
namespace BRASAREX
{
    /// <summary>
    /// Закраска границ выработок в цвет тех слоев, к которым они относятся.
    /// </summary>
    internal class DisplayLayerColorOnRibEndNodesMode : AirwaysDisplayMode
    {
        public override bool IsEnabledByDefault { get { return false; } }
        public DisplayLayerColorOnRibEndNodesMode()
        {
            // This handler only turns the end-node mode on. Deactivating this mode leaves the
            // end-node mode enabled.
            OnActivation += (o, e) =>
            {
                Scene.EnableDisplayMode(DisplayRibEndNodesMode.ModeId);
            };
        }
        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return @"Layer's color";
                }
                else
                {
                    return @"Цвет слоя на конечных узлах";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return @"Paints each airway end node with the color of the corresponding layer.";
                }
                else
                {
                    return @"Закраска границ выработок в цвет тех слоев, к которым они относятся.";
                }
            }
        }
        /// <summary>
        /// The mode is listed under the end-node subcategory, while its sibling modes are listed
        /// under the ribs subcategory.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibEndNodesId); } }
        /// <summary>
        /// The token is a fixed value that differs from ModeId. No other mode shown here uses it.
        /// </summary>
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        public override bool IsForIndicator { get { return false; } }

        public static readonly Guid ModeId = new Guid("7e175848-2f18-4559-9bba-a8ddd3c94bcc");

        public static readonly Guid ModeExclusiveTokenId = new Guid("5946559f-014a-4ecc-851b-31ed5d67b367");
    }
}
