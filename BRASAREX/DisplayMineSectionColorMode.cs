/*
 * Defines the scene display mode that draws mine-section borders in each section's own color.
 * IdValue is static so that MineSectionColorTemplate can ask whether this mode is enabled without
 * needing an instance.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class DisplayMineSectionColorMode : VisualizationMineSectionDisplayMode
    {
        public static readonly Guid IdValue = new Guid("2463d2ef-581f-49be-bc3b-8542022aa9b0");

        public override Guid Id => IdValue;


        /// <summary>
        /// A new Guid is parsed from the same string on each read, so every call returns an equal
        /// value.
        /// </summary>
        public override Guid ExclusiveTokenId => new Guid("7168f09c-916f-43c1-ba00-b32472ee0d39");

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Mine section color";
                }

                return "Цвет участка";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Using a mine section color as the border color.";
                }

                return "Использование цвета участка в качестве цвета рамки.";
            }
        }
    }
}
