/*
 * Defines the display mode that makes LeaksIndicator applicable, matched by IdValue. Its name and
 * description switch to English only when the language setting is English.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class DisplayLeaksMode : VentJournalDisplayMode
    {
        public const string DisplayNameRu = "Утечки";
        public const string DisplayNameEn = "Leakage";

        public static readonly Guid IdValue =
          new Guid("db442faa-c0c8-459f-b335-572f2dc8572a");

        public override Guid Id => IdValue;

        /// <summary>
        /// A fresh Guid instance is built from constant text on each read, so comparisons between
        /// reads still succeed.
        /// </summary>
        public override Guid ExclusiveTokenId =>
            new Guid("f0d50b83-b73a-4e67-9f28-bb77421bf1af");

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? DisplayNameRu
          : DisplayNameEn;

        public override string Description  => !IoC.LanguageIsEnglish
          ? "Отображение утечек у участков рудника, рассчитанных на основе замеренных расходов."
          : "Displays mine sections' leakages based on the measured airflow.";
    }
}
