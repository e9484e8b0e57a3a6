/*
 * Provides the English or Russian labels of the service-chamber properties section through the
 * IUITextModule contract. TextIds yields the eighteen text GUIDs, and Text resolves a GUID to its
 * string through a chain of equality checks. Each GUID that TextIds yields has a matching branch
 * in Text, so adding a label needs a new field, a yield and a branch together.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Тексты раздела свойств технологической камеры
    /// </summary>
    internal class ZalrerenCameraPropsText : IUITextModule
    {
        #region IUITextModule implementation

        /// <summary>
        /// An iterator property, so the sequence is produced anew on each enumeration in the order
        /// below, with each id appearing once.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return VolumeId;
                yield return ExhaustGasesId;
                yield return WeldingWorksId;
                yield return BatteryChargingId;
                yield return BatteryCountId;
                yield return ElectrodesId;
                yield return ConsumptionId;
                // This TypeId is the id of the electrode "Type:" label, not a component type id.
                yield return TypeId;
                yield return OtherId;
                yield return CM6Id;
                yield return OZN300Id;
                yield return NR70Id;
                yield return TotalEnginePowerId;
                yield return EngineCountId;
                yield return DepartureCountId;
                yield return DepartureTimeId;
                yield return ShiftDurationId;
                // Short unit suffix, "h" in English.
                yield return HoursId;
            }
        }

        /// <summary>
        /// The language is decided once per call. Any languageId other than
        /// EnglishUILanguage.IdValue, including an unknown one, gets the Russian string.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            /*если язык не английский, возвращаем русский для всех возможных случаев */
            var english = languageId == EnglishUILanguage.IdValue;

            // Checks run top to bottom and return on the first match. Because each GUID is
            // distinct, the order does not change which string is returned.
            if (textId == VolumeId)
                return english ? "Volume:" : "Объем:";
            if (textId == ExhaustGasesId)
                return english ? "Exhaust gases" : "Выхлопные газы";
            if (textId == WeldingWorksId)
                return english ? "Welding works" : "Сварочные работы";
            if (textId == BatteryChargingId)
                return english ? "Battery charging" : "Зарядка аккумуляторов";
            if (textId == BatteryCountId)
                return english ? "Battery count:" : "Число батарей:";
            if (textId == ElectrodesId)
                return english ? "Electrodes" : "Электроды";
            if (textId == ConsumptionId)
                return english ? "Consumption:" : "Расход:";
            if (textId == TypeId)
                return english ? "Type:" : "Тип:";
            if (textId == OtherId)
                return english ? "Other" : "Другой";
            if (textId == CM6Id)
                return english ? "CM-6" : "ЦМ-6";
            if (textId == OZN300Id)
                return english ? "OZN-300" : "ОЗН-300";
            if (textId == NR70Id)
                return english ? "NR-70" : "НР-70";
            if (textId == TotalEnginePowerId)
                return english ? "Total power:" : "Мощность двигателей:";
            // Label for the engine-count field, whose value the section reads and writes as an
            // integer count.
            if (textId == EngineCountId)
                return english ? "Number of engines:" : "Число машин:";
            if (textId == DepartureCountId)
                return english ? "Number of departures:" : "Макс. число выездов машин из гаража:";
            // Label for the departure time field, which the section shows as the stored value
            // divided by 60.
            if (textId == DepartureTimeId)
                return english ? "Time for departures per shift:" : "Время на выезды за смену:";
            // Label for the shift duration field, which the section shows as the stored value
            // divided by 3600, rounded to one decimal.
            if (textId == ShiftDurationId)
                return english ? "Shift duration:" : "Продолжительность смены:";
            if (textId == HoursId)
                return english ? "h" : "ч";
            // An id with no branch gets an empty string rather than an exception, so the caller
            // receives a blank label.
            return "";
        }
        #endregion

        #region valuables
        /// <summary>
        /// GUID текста объем
        /// </summary>
        public static readonly Guid VolumeId =
            new Guid("{B761273F-EE98-47FE-940F-A04755151980}");
        /// <summary>
        /// GUID текста выхлопные газы
        /// </summary>
        public static readonly Guid ExhaustGasesId =
            new Guid("{A14B18AA-3FC0-4F95-9622-A25F83D69E25}");
        /// <summary>
        /// GUID текста сварочные работы
        /// </summary>
        public static readonly Guid WeldingWorksId =
            new Guid("{6F222C99-80D7-45A8-A949-56D73FFA0A2F}");
        /// <summary>
        /// GUID текста зарядка аккумуляторов
        /// </summary>
        public static readonly Guid BatteryChargingId =
            new Guid("{E0B2E6EE-A55F-4B68-9429-B197DD21D0D5}");
        /// <summary>
        /// GUID текста число аккумуляторов
        /// </summary>
        public static readonly Guid BatteryCountId =
            new Guid("{998A4319-DB43-43BF-B128-D9FFE2F5ED81}");
        /// <summary>
        /// GUID текста электроды
        /// </summary>
        public static readonly Guid ElectrodesId =
            new Guid("{BE73573C-4D02-44C2-AFE2-D6180F7D1E11}");
        /// <summary>
        /// GUID текста расход
        /// </summary>
        public static readonly Guid ConsumptionId =
            new Guid("{651E9171-DEBC-490D-8642-13BF1EAE2DC4}");
        /// <summary>
        /// GUID текста тип
        /// </summary>
        public static readonly Guid TypeId =
            new Guid("{D24146B7-3CE6-4E67-B324-8D69050951F9}");
        /// <summary>
        /// GUID текста другой
        /// </summary>
        public static readonly Guid OtherId =
            new Guid("{AE744E02-B9A0-4099-871D-679D16CF8CDF}");
        /// <summary>
        /// GUID текста ЦМ6
        /// </summary>
        public static readonly Guid CM6Id =
            new Guid("{B7BFDCBB-C705-43BF-B2CA-0C9D7531125B}");
        /// <summary>
        /// GUID текста ОЗН300
        /// </summary>
        public static readonly Guid OZN300Id =
            new Guid("{B8D72713-03AA-4354-B679-F652EE7CE1E8}");
        /// <summary>
        /// GUID текста НР70
        /// </summary>
        public static readonly Guid NR70Id =
            new Guid("{C3315BD8-003A-44C9-8E82-830686B372CA}");
        /// <summary>
        /// GUID текста мощность двигателей
        /// </summary>
        public static readonly Guid TotalEnginePowerId =
            new Guid("{B791CE47-1877-4ABC-96E0-954CA37F5109}");
        /// <summary>
        /// GUID текста число машин
        /// </summary>
        public static readonly Guid EngineCountId =
            new Guid("{E703B4AC-C65E-40A0-A200-2AA7E762885F}");
        /// <summary>
        /// GUID текста число выездов машин из гаража
        /// </summary>
        public static readonly Guid DepartureCountId =
            new Guid("{052E8EEA-487C-489E-BCCA-C0E2251C9FB1}");
        /// <summary>
        /// GUID текста время на выезд
        /// </summary>
        public static readonly Guid DepartureTimeId =
            new Guid("{E5D0F31B-5A63-4309-B13D-27106A6C4F13}");
        /// <summary>
        /// GUID текста продолжительность смены
        /// </summary>
        public static readonly Guid ShiftDurationId =
            new Guid("{FB426A17-1078-40F8-902D-2D4DCF13EEF6}");
        /// <summary>
        /// GUID текста ч
        /// </summary>
        public static readonly Guid HoursId =
            new Guid("{5A78B25F-F9FC-412F-8D87-FBD688CB5E5C}");
        #endregion        
    }
}
