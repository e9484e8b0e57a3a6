/*
 * Defines a physical quantity with a fixed Guid identity and a display name chosen by the IoC
 * English-language flag.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.SchemaEditor
{
	internal class RibItemCapitalCostsQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("51058c44-4710-4257-acf9-8f0e77361953");

		public Guid Id => IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Capital costs of object" : "Капитальные затраты на объекты";
	}
}
