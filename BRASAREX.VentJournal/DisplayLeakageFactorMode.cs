/*
 * Defines the display mode whose IdValue LeakageFactorIndicator checks before it shows each mine
 * section's leakage factor. It supplies Russian or English texts depending on
 * IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class DisplayLeakageFactorMode : VentJournalDisplayMode
    {
        public const string DisplayNameRu = "Коэффициенты утечек";
        public const string DisplayNameEn = "Leakage factors";

        public static readonly Guid IdValue =
          new Guid("2fa7e452-fbc6-4416-8f5e-64d56f9a4e1c");

        public override Guid Id => IdValue;

        /// <summary>
        /// Each read builds an equal Guid from the same text. The value differs from the exclusive
        /// token of every other display mode shown here.
        /// </summary>
        public override Guid ExclusiveTokenId =>
            new Guid("93590e3a-0c28-46c9-9619-a6c9298276b1");

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? DisplayNameRu
          : DisplayNameEn;

        public override string Description  => !IoC.LanguageIsEnglish
          ? "Отображение коэффициентов утечек у участков рудника, рассчитанных на основе замеренных расходов."
          : "Displays mine sections' leakage factors based on the measured airflow.";
    }
}
