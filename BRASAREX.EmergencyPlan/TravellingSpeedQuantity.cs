/*
 * Defines the human travelling speed quantity that the four speed units reference through
 * QuantityId, with its id and a display name chosen from IoC.LanguageIsEnglish on each read.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    internal class TravellingSpeedQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("2addf0d0-4ff1-4384-bb85-489b53ee9ec1");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Human travelling speed" : "Скорость движения людей";
            }
        }
    }
}
