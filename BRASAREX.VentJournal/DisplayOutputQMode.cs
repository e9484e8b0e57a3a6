/*
 * Defines the display mode that enables OutputQIndicator, which sums the measured return airflow
 * of mine sections. It is matched through IdValue, and its texts follow the language setting.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class DisplayOutputQMode : VentJournalDisplayMode
    {
        public const string DisplayNameRu = "Исходящие расходы";
        public const string DisplayNameEn = "Return air quantities";

        public static readonly Guid IdValue =
          new Guid("fcd312a9-891c-495e-873b-b1e0bbfece2c");

        public override Guid Id => IdValue;

        /// <summary>
        /// Every read builds an equal Guid from the same constant text.
        /// </summary>
        public override Guid ExclusiveTokenId =>
            new Guid("0262254c-358b-4382-845e-25b7a14608dd");

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? DisplayNameRu
          : DisplayNameEn;

        public override string Description => !IoC.LanguageIsEnglish
          ? "Отображение суммарных исходящих замеренных расходов у участков рудника."
          : "Displays mine sections' total return airflow.";
    }
}
