/*
 * Supplies CompareBase with what it needs to compare rib objects field by field. That covers each
 * field's raw value, a display value for the layer, default text for Name, Number and Layer, and
 * per-field labels and measurement units. Labels, defaults and yes/no values are in English or
 * Russian depending on IoC.LanguageIsEnglish.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.WelmeRen.Core
{
	class RibsCompare: CompareBase
	{
		protected override string GetFieldValue(IVisualObject visualObject, ComparedFields field)
		{
			// Any object that is not an IRib, including null, throws an ArgumentNullException
			// named rib.
			var rib = visualObject as IRib;
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			switch (field)
			{
				case ComparedFields.Name:
					return rib.Name;
				case ComparedFields.Number:
					return rib.Number;
				case ComparedFields.Layer:
					// Layers are compared by Id, and a null layer gives null. The casts throw
					// InvalidCastException if the rib or its layer lacks the expected interface.
					var layer = ((ILayerLevelObject) rib).Layer;
					var objectLayer = (IObjectWithId) layer;
					return objectLayer?.Id.ToString();
				case ComparedFields.Type:
					return rib.RibTypeId().ToString();
				case ComparedFields.RType:
					return CompareBase.GetAerodynamicResistanceCalculation(rib.RType());
				case ComparedFields.Resistance:
					// The five measured fields are formatted by GetFieldValueWithUnit, and each of
					// them has a key in FieldUnits.
					return GetFieldValueWithUnit(rib.CalculateFullR(), field);
				case ComparedFields.Length:
					return GetFieldValueWithUnit(rib.RealLength(), field);
				case ComparedFields.Perimeter:
					return GetFieldValueWithUnit(rib.CalculatePerimeter(), field);
				case ComparedFields.CrossSectionArea:
					return GetFieldValueWithUnit(rib.CrossSectionArea(), field);
				case ComparedFields.FrictionFactor:
					return GetFieldValueWithUnit(rib.CalculateAlpha(), field);
				case ComparedFields.HasPlumbing:
					// The custom field is read as text and turned into a localized yes or no by
					// GetLogicalFieldValue.
					string hasPlumbingValue = ((IObjectWithCustomFields)rib).CustomFields[HasPlumbingField];
					return GetLogicalFieldValue(hasPlumbingValue);
				case ComparedFields.HasDuctwork:
					string hasDuctworkValue = ((IObjectWithCustomFields)rib).CustomFields[HasDuctworkField];
					return GetLogicalFieldValue(hasDuctworkValue);
				default:
					return string.Empty;
			}
		}

		const string HasPlumbingField = "HasPlumbing";
		const string HasDuctworkField = "HasDuctwork";

		protected override string GetFieldDisplayValue(IVisualObject visualObject, ComparedFields field)
		{
			var rib = visualObject as IRib;
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (field == ComparedFields.Layer)
			{
				// Only Layer has a separate display value: the layer's DisplayName, or null when
				// the rib has no layer. The value actually compared is the layer's Id.
				return ((ILayerLevelObject)rib).Layer?.DisplayName;
			}
			return string.Empty;
		}

		protected override string GetFieldDefaultValue(ComparedFields field)
		{
			if (field == ComparedFields.Name ||
			    field == ComparedFields.Number ||
			    field == ComparedFields.Layer)
			{
				// The language is checked on every call, unlike FieldLabels, which fixes it once.
				return IoC.LanguageIsEnglish ? "Empty" : "Пусто";
			} 
			return string.Empty;
		}

		protected override bool GetFieldOnlyLabel (ComparedFields field)
		{
			return field == ComparedFields.Type;
		}

		private static string GetLogicalFieldValue(string value)
		{
			// Only null or the exact text False count as no; anything else, including lowercase
			// false, gives yes.
			var isNo = value == null || value == "False";
			var yesText = IoC.LanguageIsEnglish ? "Yes" : "Да";
			var noText = IoC.LanguageIsEnglish ? "No" : "Нет";
			return isNo ? noText : yesText;
		}

		/// <summary>
		/// The labels are built when the instance is created, so a later change to
		/// IoC.LanguageIsEnglish does not change an existing instance's labels.
		/// </summary>
		protected override Dictionary<ComparedFields, string> FieldLabels { get; } = new Dictionary<ComparedFields, string>
		{
			{ComparedFields.Name, IoC.LanguageIsEnglish ? "Rib name" : "Название выработки"},
			{ComparedFields.Number, IoC.LanguageIsEnglish ? "Rib number" : "Номер выработки"},
			{ComparedFields.Layer, IoC.LanguageIsEnglish ? "Layer" : "Слой"},
			{ComparedFields.Type, IoC.LanguageIsEnglish ? "Rib type" : "Тип выработки"},
			{ComparedFields.RType, IoC.LanguageIsEnglish ? "Type of aerodynamic resistance calculation" : "Тип расчета аэродинамического сопротивления"},
			{ComparedFields.Resistance, IoC.LanguageIsEnglish ? "Rib resistance" : "Сопротивление выработки"},
			{ComparedFields.Length, IoC.LanguageIsEnglish ? "Rib length" : "Длина выработки"},
			{ComparedFields.Perimeter, IoC.LanguageIsEnglish ? "Perimeter" : "Периметр"},
			{ComparedFields.CrossSectionArea, IoC.LanguageIsEnglish ? "Cross section area" : "Площадь" },
			{ComparedFields.FrictionFactor, IoC.LanguageIsEnglish ? "Friction factor" : "Коэффициент альфа"},
			{ComparedFields.HasPlumbing, IoC.LanguageIsEnglish ? "Water pipe" : "Водопровод" },
			{ComparedFields.HasDuctwork, IoC.LanguageIsEnglish ? "Air duct" : "Воздухопровод" },
		};

		/// <summary>
		/// Units cover exactly the five fields that GetFieldValue formats with
		/// GetFieldValueWithUnit.
		/// </summary>
		protected override Dictionary<ComparedFields, Guid> FieldUnits { get; } = new Dictionary<ComparedFields, Guid>
		{
			{ComparedFields.Resistance, AirResistanceQuantity.IdValue},
			{ComparedFields.Length, RibLengthQuantity.IdValue},
			{ComparedFields.Perimeter, RibPerimeterQuantity.IdValue},
			{ComparedFields.CrossSectionArea, RibCrossAreaQuantity.IdValue},
			{ComparedFields.FrictionFactor, RibFrictionFactorQuantity.IdValue}
		};
	}
}
