/*
 * Supplies the labels and tooltips for the station-to-section table: a section-name header and
 * short "In" and "Out" column captions, each paired with a tooltip naming intake or return
 * airflow. TextIds yields all five ids, and Text answers each in English when the language id
 * matches the English UI language, otherwise in Russian. Any other id yields an empty string.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class StationSectionPropsText : IUITextModule
	{
		#region Constants

		public static readonly Guid SectionNameId = new Guid("17f64cb1-69f0-47a5-a70e-7a0f642c286b");
		/// <summary>
		/// Short column caption; its full meaning is given by the matching tooltip text.
		/// </summary>
		public static readonly Guid InId = new Guid("1d15d787-4b4d-42b7-80df-81bc947b6ceb");
		public static readonly Guid InTooltipId = new Guid("eb166bf5-b8f5-4c82-ac89-9222c3b7d059");
		public static readonly Guid OutId = new Guid("3032c65c-93f0-4200-a45c-4f913e2c73c5");
		public static readonly Guid OutTooltipId = new Guid("2bab1da8-e95c-470e-aa66-d5276a4b12ec");

		#endregion

		#region IUITextModule

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return SectionNameId;
				yield return InId;
				yield return InTooltipId;
				yield return OutId;
				yield return OutTooltipId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool en = languageId == EnglishUILanguage.IdValue;
			if (textId == SectionNameId)
			{
				if (en)
					return "Section name";
				return "Название участка";
			}

			if (textId == InId)
			{
				if (en)
					return "In";
				return "Вх";
			}

			if (textId == InTooltipId)
			{
				if (en)
					return "Measuring station on intake airflow";
				return "Замерная станция на входящем потоке";
			}

			if (textId == OutId)
			{
				if (en)
					return "Out";
				return "Исх";
			}

			if (textId == OutTooltipId)
			{
				if (en)
					return "Measuring station on return airflow";
				return "Замерная станция на исходящем потоке";
			}

			return "";
		}

		#endregion
	}
}
