/*
 * Supplies the air-requirements UI strings. Each public Guid names one text, TextIds lists the ids
 * the module serves, and Text maps an id and a language id to an English or a Russian string.
 * Adding a text means adding a field, yielding it from TextIds and adding a branch in Text, so
 * that the three stay in step.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class MineSectionAirPropsText : IUITextModule
	{
		/// <summary>
		/// Text compares the incoming id against these fields, so changing a Guid here breaks every
		/// caller that still passes the old value.
		/// </summary>
		public static readonly Guid VariationId = new Guid("6b409514-a2d6-41e5-9ff5-8d0501b600d2");
		public static readonly Guid UserDefinedId = new Guid("f598d5cd-242f-4488-83e6-20a559e2a05c");
		public static readonly Guid RecirculationId = new Guid("2426f6df-783d-436d-900e-098b70623d45");
		public static readonly Guid ExhaustAirId = new Guid("7f306ec2-657f-4fd1-9cb6-7dd2d91bfe6c");
		public static readonly Guid ReturnAirId = new Guid("266b580d-518a-48f0-88e8-d07d78746be9");
		public static readonly Guid AdditionalAirflowId = new Guid("3598d380-ea0e-4505-b4c7-dd7e6e1266a1");
		public static readonly Guid SectionNameId = new Guid("0669a9bb-c49f-4719-b8a5-f5e4df98f1d2");
		public static readonly Guid AirTypeId = new Guid("c3a14b58-b94a-4f2b-9866-d2e85e4a755a");
		public static readonly Guid QShareId = new Guid("da9e6873-7dca-42de-af71-d6c57425ecea");
		public static readonly Guid AddConnectionId = new Guid("2a257fd0-ead8-4b48-9599-091cbbd906a8");
		public static readonly Guid DeleteConnectionId = new Guid("30b5aa04-c2d5-44ec-8095-38fa34dee078");
		public static readonly Guid FreshAirId = new Guid("5e7d77da-6c08-4ce5-b638-a77cf6836ec1");
		public static readonly Guid ReusedAirId = new Guid("8b2f4083-f8c7-4d02-bf5d-a91eeac4607b");

		/// <summary>
		/// The order here is not the order of the Guid fields; any id missing from this list cannot
		/// be looked up through the module.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			// An iterator, so the sequence is rebuilt on each enumeration and no list is kept
			// between calls.
			get
			{
				yield return VariationId;
				yield return UserDefinedId;
				yield return RecirculationId;
				yield return AdditionalAirflowId;
				yield return SectionNameId;
				yield return AirTypeId;
				yield return QShareId;
				yield return ExhaustAirId;
				yield return ReturnAirId;
				yield return AddConnectionId;
				yield return DeleteConnectionId;
				yield return FreshAirId;
				yield return ReusedAirId;
			}
		}

		/// <summary>
		/// Any language other than English gets the Russian text, and an unknown id returns an
		/// empty string rather than throwing.
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// The language is tested once up front, so each branch below only picks between its
			// two literals.
			var isEnglish = languageId == EnglishUILanguage.IdValue;
			// The ids are tested in a chain of ifs where the first match returns; all thirteen
			// fields hold distinct values, so the order of the checks does not change any result.
			if (textId == VariationId)
			{
				return isEnglish ? "Variation:" : "Неравномерность:";
			}
			if (textId == UserDefinedId)
			{
				return isEnglish ? "User-defined" : "Задается вручную";
			}
			if (textId == RecirculationId)
			{
				return isEnglish ? "Recirculation:" : "Рециркуляция:";
			}
			if (textId == AdditionalAirflowId)
			{
				return isEnglish ? "Additional airflow:"
					: "Дополнительный воздух:";
			}
			if (textId == SectionNameId)
			{
				return isEnglish ? "Section" : "Участок";
			}
			if (textId == AirTypeId)
			{
				return isEnglish ? "Air Type" : "Воздух";
			}
			if (textId == QShareId)
			{
				// Both branches return the same text, so the language has no effect for this id.
				return isEnglish ? "Q %" : "Q %";
			}
			if (textId == ExhaustAirId)
			{
				// The English and Russian texts here do not carry the same meaning, so check both
				// when changing either.
				return isEnglish ? "Exhaust" : "Входящий";
			}
			if (textId == ReturnAirId)
			{
				return isEnglish ? "Return" : "Исходящий";
			}
			if (textId == AddConnectionId)
			{
				return isEnglish ? "Add Connection" : "Добавить";
			}
			if (textId == DeleteConnectionId)
			{
				return isEnglish ? "Delete the air connection" : "Удалить связь по воздуху";
			}
			if (textId == FreshAirId)
			{
				return isEnglish ? "Fresh" : "Свежий";
			}
			if (textId == ReusedAirId)
			{
				return isEnglish ? "Reused" : "Использованный";
			}
			// Every id yielded by TextIds has a branch above, so only ids outside that list reach
			// this line.
			return "";
		}
	}
}
