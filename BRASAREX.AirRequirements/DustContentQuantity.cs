/*
 * Identifies the dust content quantity, whose IdValue both dust content units return as
 * QuantityId, with a display name in Russian or English.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class DustContentQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("f1b143ee-8ea6-4c38-aba6-45cc76fe9833");

		public Guid Id => IdValue;

		/// <summary>
		/// Название величины
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Запыленность";
				return "Dust content";
			}
		}
	}
}
