/*
 * Identifies the engine cylinder volume quantity, whose IdValue the cubic meter, liter, cubic
 * centimeter and cubic inch units return as QuantityId.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class VolumeOfCylindersQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("dce127a9-3eb3-4c21-b87f-43cea5971a7b");

		public Guid Id => IdValue;

		/// <summary>
		/// Название величины
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Объем цилиндров у двигателя";
				return "Volume of engine cylinders";
			}
		}
	}
}
