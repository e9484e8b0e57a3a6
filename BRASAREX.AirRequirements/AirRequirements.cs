/*
 * Supplies two-language UI captions for fan and ventilation settings, and picks which WPF data
 * template displays a methane debit entry. FanPropsText exposes a fixed set of GUID keys through
 * TextIds. When a caller passes one of those keys and a language id to Text, it returns the
 * English string if the language is EnglishUILanguage.IdValue and the Russian one otherwise.
 * CH4EmissionDalnoraContentSelector receives each bound item from WPF and returns one of three
 * template properties based on the item's runtime CH4Debit subtype. The two classes share no
 * state.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Holds no instance state. Every key yielded by TextIds has a matching branch in Text, so
    /// adding a caption means editing the field list, TextIds and Text together.
    /// </summary>
    internal class FanPropsText : IUITextModule
    {
        /// <summary>
        /// Each GUID is the fixed key for one caption. TextIds and Text both read these same
        /// fields, so changing a value here changes the key for both the listing and the lookup.
        /// </summary>
        public static readonly Guid VentilationId = Guid.Parse("7faf8293-2723-4145-b910-229097a61c66");
        public static readonly Guid ForceId = Guid.Parse("574f06e9-2ed8-491d-871c-5ac29dbdab67");
        public static readonly Guid ExhaustId = Guid.Parse("9b8f6a93-ee01-48bc-84e8-ef748bae7438");
        public static readonly Guid CombinedId = Guid.Parse("61498210-2163-4e09-8147-95f00cc91668");
        public static readonly Guid ForceFanDuctId = Guid.Parse("331ca586-1b50-4202-85bb-4efad03ed8e1");
        public static readonly Guid ExhaustFanDuctId = Guid.Parse("33fc60c5-4042-49ac-8a2a-4597d07b7c54");
        public static readonly Guid ForceFanId = Guid.Parse("bdeef79c-287d-45fa-be6a-c1bed87181f8");
        public static readonly Guid ExhaustFanId = Guid.Parse("6f4e8fe1-e9df-4562-bfc2-233123ace707");
        public static readonly Guid TemplateId = Guid.Parse("8016fbd2-af9d-4adc-9a55-98e245cda49e");
        public static readonly Guid BladeAngleId = Guid.Parse("470bcdfe-9676-4ca0-b67d-1ac46ba10853");
        public static readonly Guid SpeedId = Guid.Parse("b6556108-f1c2-4730-b553-2f86771e4133");
        public static readonly Guid CountId = Guid.Parse("18243596-0e19-4fb1-8ba1-07dd08397449");
        public static readonly Guid InstallationId = Guid.Parse("8138a9cc-90d7-4a23-8712-cc685c9055e6");
        public static readonly Guid ParallelId = Guid.Parse("c9e89344-53eb-4c08-98d8-8aa54f2c1016");
        public static readonly Guid SequentialId = Guid.Parse("4237fc02-7730-4a61-af2d-9b51fd96d4eb");
        public static readonly Guid LeakageId = Guid.Parse("d3a85de9-8f45-441f-a0ec-96e7f322779e");
        public static readonly Guid ConsumerLocationId = Guid.Parse("5820ba7d-f9b7-4d4a-96c3-27e9f73a0871");
        public static readonly Guid CurrentSectionId = Guid.Parse("dd273ca8-c033-47b8-90b2-dc6e39518205");
        public static readonly Guid ChildSectionsId = Guid.Parse("80b0c652-c510-46b5-870e-b6917512001a");

        /// <summary>
        /// Lazily yields all 19 keys, each exactly once, every time it is enumerated. The order
        /// differs from the field order, with the two duct keys coming first.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ForceFanDuctId;
                yield return ExhaustFanDuctId;
                yield return VentilationId;
                yield return ForceId;
                yield return ExhaustId;
                yield return CombinedId;
                yield return ForceFanId;
                yield return ExhaustFanId;
                yield return TemplateId;
                yield return BladeAngleId;
                yield return SpeedId;
                yield return CountId;
                yield return InstallationId;
                yield return ParallelId;
                yield return SequentialId;
                yield return LeakageId;
                yield return ConsumerLocationId;
                yield return CurrentSectionId;
                yield return ChildSectionsId;
            }
        }

        /// <summary>
        /// Compares the key against each field in turn and returns the first match. The language
        /// test is plain equality, so every language id other than EnglishUILanguage.IdValue gets
        /// the Russian text. For example, SpeedId with the English id returns "Speed:", and with
        /// any other id returns "Скорость:".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            if (textId == VentilationId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Ventilation:" : "Проветривание:";
            }
            if (textId == ForceId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Force" : "Нагнетательное";
            }
            if (textId == ExhaustId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Exhaust" : "Всасывающее";
            }
            if (textId == CombinedId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Combined" : "Комбинированное";
            }
            if (textId == ForceFanDuctId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Force fan's duct" : "Нагнетательный трубопровод";
            }
            if (textId == ExhaustFanDuctId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Exhaust fan's duct" : "Всасывающий трубопровод";
            }
            if (textId == ForceFanId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Force fan" : "Нагнетательный вентилятор";
            }
            if (textId == ExhaustFanId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Exhaust fan" : "Всасывающий вентилятор";
            }
            // Captions that label an input end with a colon, such as Template, Blades and Speed.
            // Option values such as Force, Parallel or On the current section do not.
            if (textId == TemplateId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Template:" : "Шаблон:";
            }
            if (textId == BladeAngleId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Blades:" : "Лопатки:";
            }
            if (textId == SpeedId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Speed:" : "Скорость:";
            }
            if (textId == CountId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Count:" : "Количество:";
            }
            if (textId == InstallationId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Installation:" : "Установка:";
            }
            if (textId == ParallelId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Parallel" : "Параллельная";
            }
            if (textId == SequentialId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Sequential" : "Последовательная";
            }
            if (textId == LeakageId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Leakage:" : "Утечки:";
            }
            if (textId == ConsumerLocationId)
            {
                return languageId == EnglishUILanguage.IdValue ? "Consumers:" : "Потребители:";
            }
            if (textId == CurrentSectionId)
            {
                return languageId == EnglishUILanguage.IdValue ? "On the current section" : "На текущем участке";
            }
            if (textId == ChildSectionsId)
            {
                return languageId == EnglishUILanguage.IdValue ? "On the child sections" : "На дочерних участках";
            }
            // An unrecognised key returns an empty string whatever the language, never null. A
            // caller asking for a missing key sees a blank caption rather than an exception.
            return "";
        }
    }

    /// <summary>
    /// WPF calls SelectTemplate for each item it displays. A template property left unassigned
    /// returns null for its subtype, so that subtype shows with no template.
    /// </summary>
    public sealed class CH4EmissionDalnoraContentSelector : System.Windows.Controls.DataTemplateSelector
    {
        public System.Windows.DataTemplate AccordingToProjectDataCh4DebitTemplate   {get;set;}
        public System.Windows.DataTemplate AccordingToTheResultsOfGasAirShootingCh4DebitTemplate   {get;set;}
        public System.Windows.DataTemplate WhenDrillingAndBlastingCh4DebitTemplate   {get;set;}

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // Direct cast: an item that is not a CH4Debit throws InvalidCastException. A null item
            // casts without error and reaches the default branch, because type patterns never
            // match null.
            var debitBase = (CH4Debit)item;

            // Cases are tested top to bottom. If one of these types derived from another listed
            // earlier, it would receive the earlier type's template.
            switch (debitBase)
            {
                case AccordingToProjectDataCh4Debit _:
                    return AccordingToProjectDataCh4DebitTemplate;
                case AccordingToTheResultsOfGasAirShootingCh4Debit _:
                    return AccordingToTheResultsOfGasAirShootingCh4DebitTemplate;
                case WhenDrillingAndBlastingCh4Debit _:
                    return WhenDrillingAndBlastingCh4DebitTemplate;
                // Any other CH4Debit subtype is passed to the base DataTemplateSelector, whose
                // default implementation returns null.
                default:
                    return base.SelectTemplate(item, container);
            } 
        }
    }
}
