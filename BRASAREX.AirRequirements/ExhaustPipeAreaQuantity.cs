/*
 * Identifies exhaust pipe area, whose IdValue the square meter, centimeter and inch units return
 * as QuantityId. Its name is Russian unless English is set.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class ExhaustPipeAreaQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("581398dc-5769-4039-8e7a-d254d550da26");

		public Guid Id => IdValue;

		/// <summary>
		/// Название величины
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Площадь сечения выхлопной трубы";
				return "Exhaust pipe area";
			}
		}
	}
}
