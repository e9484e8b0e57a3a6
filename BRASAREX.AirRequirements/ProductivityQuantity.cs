/*
 * Defines the productivity quantity of face equipment. Its units report its fixed Guid as their
 * QuantityId, and its display name is chosen from the interface language on each read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public sealed class ProductivityQuantity : IPhysicalQuantity
    {
        #region IPhysicalQuantitySingleDimention Pattern

        public static readonly Guid IdValue = new Guid("c8f4d0fe-ef2a-4fc9-88fe-fd22815f49e4");
        public Guid Id { get { return IdValue; } }
        public string DisplayName => IoC.LanguageIsEnglish ? @"Technical performance of downhole equipment" : "Техническая производительность забойного оборудования";

        #endregion
    }
}
