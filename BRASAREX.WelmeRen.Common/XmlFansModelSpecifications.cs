namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Xml.Serialization;
    using BRASAREX.WelmeRen.Common;

    #region Описание характеристик модели вентиляторной установки из словаря (передается в виде xml текста)

    /// <summary>
    /// Описание характеристик модели вентиляторной установки из словаря (передается в виде xml текста).
    /// </summary>
    [Serializable]
    [XmlType("characteristic")]
    public class XmlFansModelSpecifications
    {
        /// <summary> Id модели вентитяторной установки. </summary>
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        /// <summary> Угол лопасти. </summary>
        [XmlAttribute("bladeAngle")]
        public double BladeAngle { get; set; }

        /// <summary> Производительность. </summary>
        [XmlAttribute("speed")]
        public double Speed { get; set; }

        /// <summary> Признак работы на нагнетание (REVERSED). </summary>
        [XmlAttribute("isReversed")]
        public bool IsReversed { get; set; }

        /// <summary> Давление 1. </summary>
        [XmlAttribute("pressure1")]
        public double Pressure1 { get; set; }

        /// <summary> Давление 2. </summary>
        [XmlAttribute("pressure2")]
        public double Pressure2 { get; set; }

        /// <summary> Давление 3. </summary>
        [XmlAttribute("pressure3")]
        public double Pressure3 { get; set; }

        /// <summary> Расход 1. </summary>
        [XmlAttribute("discharge1")]
        public double Discharge1 { get; set; }

        /// <summary> Расход 2. </summary>
        [XmlAttribute("discharge2")]
        public double Discharge2 { get; set; }

        /// <summary> Расход 3. </summary>
        [XmlAttribute("discharge3")]
        public double Discharge3 { get; set; }

        /// <summary> Потребляемая мощность 1. </summary>
        [XmlAttribute("wattage1")]
        public double Wattage1 { get; set; }

        /// <summary> Потребляемая мощность 2. </summary>
        [XmlAttribute("wattage2")]
        public double Wattage2 { get; set; }

        /// <summary> Потребляемая мощность 3. </summary>
        [XmlAttribute("wattage3")]
        public double Wattage3 { get; set; }

        /// <summary> Кпд. </summary>
        [XmlAttribute("efficiency")]
        public double Efficiency { get; set; }
    }
    #endregion
}
