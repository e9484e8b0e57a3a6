using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Представляет реализацию интерфейсного языка с английской культурой.
	/// </summary>
	public class EnglishUILanguage : IUILanguage
	{
		/// <summary>
		/// 		Уникальный идентификатор интерфейсного языка.
		/// </summary>
		public static readonly Guid IdValue = new Guid("b3b86310-8daa-41bc-af9e-5f095979a6f0");

		/// <summary>
		///     Gets the unique identifier of the language.
		/// </summary>
		public Guid Id
		{
			// Fixed id, so a saved CurrentUILanguageId keeps matching this language across runs.
			get { return IdValue; }
		}

		/// <summary>
		///     Gets the name of language in application.
		/// </summary>
		public string NativeDisplayName
		{
			get { return "English"; }
		}

		/// <summary>
		///     Returns the name of the language in english.
		/// </summary>
		public string EnglishDisplayName
		{
			get { return "English"; }
		}

		/// <summary>
		///     Returns the collection of preferred UI cultures.
		/// </summary>
		public IEnumerable<string> PreferredUICUltures
		{
			// Returns an empty sequence: no preferred cultures are listed.
			get { yield break; }
		}

		/// <summary>
		///     Gets the value indicating whether the language is the default built-in language.
		/// </summary>
		public bool IsDefault
		{
			// Always marked as the default built-in language.
			get { return true; }
		}
	}
}
