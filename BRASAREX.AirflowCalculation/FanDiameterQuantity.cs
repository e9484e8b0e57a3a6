/*
 * Declares the fan diameter quantity that the foot and meter units attach to through its fixed
 * Guid.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanDiameterQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("A61D534F-FA19-4464-B096-00BA200DE109");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Fan diameter" : "Диаметр вентилятора";
	}
}
