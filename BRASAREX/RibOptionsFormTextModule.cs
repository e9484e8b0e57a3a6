/*
 * Supplies the Russian and English captions for an options page that sets display sizes and
 * chooses how items are added: without coordinates, by length, azimuth and dip, or by X, Y, Z.
 * TextIds lists the nine keys, and Text resolves each through a chain of equality checks that
 * stops at the first match.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class RibOptionsFormTextModule : IUITextModule
    {
        #region IUITextModule members

        /// <summary>
        /// Nine ids are yielded, one per branch in Text. The order here differs from the field
        /// declarations below, and callers that enumerate the ids get them in this order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RibWidthId;
                yield return DisplayParametersId;
                yield return RibBorderWidthId;
                yield return DirectionArrowSizeId;
                // Tooltip text for the arrow-scale field, which describes the value as a factor
                // that enlarges or shrinks the arrows.
                yield return DirectionArrowSizeTooltipId;
                yield return MethodOfAddingId;
                yield return NoCoordinatesId;
                yield return LengthAzimuthDipId;
                yield return XYZId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls through to the Russian strings.
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            if (textId == RibWidthId) return uiTexts ? "Ширина:" : "Thickness:";
            if (textId == DisplayParametersId) return uiTexts ? "Параметры отображения" : "Display Parameters";
            if (textId == RibBorderWidthId) return uiTexts ? "Граница:" : "Border:";
            if (textId == DirectionArrowSizeId) return uiTexts ? "Размер стрелок направления:" : "Direction arrows' scale:";
            if (textId == DirectionArrowSizeTooltipId) return uiTexts ? "Данный коэффициент позволяет увеличивать или уменьшать стрелки направления у выработок в указанное число раз." : "This parameter can scale the arrows that show airway directions.";
            if (textId == MethodOfAddingId) return uiTexts ? "Способ добавления" : "Method of Adding";
            if (textId == NoCoordinatesId) return uiTexts ? "Без указания координат" : "No coordinates";
            if (textId == LengthAzimuthDipId) return uiTexts ? "Длина, азимут, уклон" : "Length, azimuth, dip";
            // Both languages give the same text, but the branch is still needed so this id does
            // not resolve to an empty string.
            if (textId == XYZId) return uiTexts ? "X, Y, Z" : "X, Y, Z";

            // Ids not listed above give an empty string.
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        /// <summary>
        /// Each initializer is independent, so the order of these fields does not matter.
        /// </summary>
        public static readonly Guid RibWidthId = new Guid("75161ce1-6a01-4729-92b3-7920e37052b1");
        public static readonly Guid RibBorderWidthId = new Guid("ed01624c-2de4-41eb-8180-c8244e9aafb7");
        public static readonly Guid DisplayParametersId = new Guid("087a5952-9445-4425-8d89-e49d5b276c6f");
        public static readonly Guid DirectionArrowSizeId = new Guid("2a925289-f704-4a70-beb3-33eae100f9c9");
        public static readonly Guid DirectionArrowSizeTooltipId = new Guid("08c9f273-2769-4c29-85c6-068340efaf00");
        public static readonly Guid MethodOfAddingId = new Guid("b2593384-4fda-458d-894b-91514b8dff2a");
        public static readonly Guid NoCoordinatesId = new Guid("7297033c-6d29-405f-a9f3-502f6e1ccb6e");
        public static readonly Guid LengthAzimuthDipId = new Guid("f3921867-6771-431d-985d-dc6ce1baf995");
        public static readonly Guid XYZId = new Guid("82a17925-83d3-4b5a-a904-3448f43a7d5a");
        #endregion //identifiers
    }
}
