/*
 * Returns the Russian or English label for each of the two door-angle text ids: English when the
 * language id equals EnglishUILanguage.IdValue, Russian for every other language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.IndustrialControlSystem
{
    class DoorPropsText : IUITextModule
    {
        public static readonly Guid DoorAngleId = new Guid("db4be172-7a7d-4503-bfca-556bec37c804");
        public static readonly Guid AngleId = new Guid("d0b8b9d9-0646-4d44-a233-00f8034f8687");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DoorAngleId;
                yield return AngleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool isRu = languageId != EnglishUILanguage.IdValue;

            if (textId == DoorAngleId)
                return isRu ? "Угол двери, °" : "Door angle, °";
            if (textId == AngleId)
                return isRu ? "Угол:" : "Angle:";
            
            // Ids that are not in TextIds get an empty string, not an exception.
            return "";
        }
    }
}
