/*
 * Defines the miner feed rate quantity, identified by a fixed Guid that units such as the
 * meters-per-minute unit return as their QuantityId.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class MinerSpeedQuantity : IPhysicalQuantity
    {
        #region IPhysicalQuantitySingleDimention Pattern

        public static readonly Guid IdValue = new Guid("4353528e-c95d-475a-a7f5-486eccc52adf");
        public Guid Id { get { return IdValue; } }
        public string DisplayName => IoC.LanguageIsEnglish ? @"Miner feed rate" : "Скорость подачи комбайна";

        #endregion
    }
}
