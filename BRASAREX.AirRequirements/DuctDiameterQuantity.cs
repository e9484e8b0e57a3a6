/*
 * Identifies the air duct diameter quantity, whose IdValue each duct diameter unit returns as its
 * QuantityId. DisplayName is Russian unless IoC.LanguageIsEnglish is true.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class DuctDiameterQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("9ed806d0-011f-4aa1-97fd-11d20cb6efeb");

		public Guid Id => IdValue;

		/// <summary>
		/// Название величины
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Диаметр воздуховода";
				return "Air duct diameter";
			}
		}
	}
}
