/*
 * Names the pipe diameter quantity in the current UI language; both diameter units return its
 * IdValue as their QuantityId.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeDiameterQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("9ca1e60f-bcaa-42bf-9395-8732a680c52b");

        public Guid Id { get { return IdValue; } }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Pipe diameter" : "Диаметр водопровода"; }
        }
    }
}
