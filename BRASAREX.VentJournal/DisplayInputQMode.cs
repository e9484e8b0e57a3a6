/*
 * Defines the display mode that InputQIndicator checks through IdValue before it shows the summed
 * intake airflow of mine sections. The name and description are Russian unless the language
 * setting is English.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class DisplayInputQMode : VentJournalDisplayMode
    {
        public const string DisplayNameRu = "Входящие расходы";
        public const string DisplayNameEn = "Intake air quantities";

        public static readonly Guid IdValue =
          new Guid("8dd920b2-feeb-42f0-9b0b-9dbfa9cf4c10");

        public override Guid Id => IdValue;

        /// <summary>
        /// A new Guid is built on every read, but always from the same text, so every read yields
        /// an equal value.
        /// </summary>
        public override Guid ExclusiveTokenId =>
            new Guid("96e3012b-8500-4ffa-9848-065d7113bb83");

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? DisplayNameRu
          : DisplayNameEn;

        public override string Description  => !IoC.LanguageIsEnglish
          ? "Отображение суммарных входящих замеренных расходов у участков рудника."
          : "Displays mine sections' total intake airflow.";
    }
}
