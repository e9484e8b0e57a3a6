/*
 * Defines the display mode for the positioning system's sensors, built like PositioningDisplayMode
 * but with its own ids and texts. The module binds both under the same display mode interface.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.MinerGeolocation.Scene.Display_Modes
{
    /// <summary>
    /// Display of the positioning system's sensors on the scheme; the sensor panel turns it on.
    /// </summary>
    internal class SensorDisplayMode : RibItemsDisplayMode
    {
        public static readonly Guid ModeId = new Guid("d0399390-36a1-4b7f-9049-7953aae23b82");
        /// <summary>
        /// Token returned by ExclusiveTokenId, distinct from ModeId and from the positioning mode's
        /// token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("e0f20cea-23b4-49e0-aea1-fdef0a09e5a6");

        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Датчики позиционирования" : "Positioning sensors"; }
        }

        public override string Description
        {
            // Any language other than English gets the Russian name and description.
            get { return !IoC.LanguageIsEnglish ? "Отображение датчиков системы позиционирования." : "Displays the sensors of the positioning system"; }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.SensorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            get { return false; }
        }
    }
}
