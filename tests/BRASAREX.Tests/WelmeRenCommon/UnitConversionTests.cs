/*
 * Checks IoC's unit conversion helpers with a quantity service built by DispatchProxy that reports
 * one chosen unit for every quantity. Each test puts its unit into IoC.QuantityService and sets
 * the service back to null in finally, since it is static state shared across the IoC collection.
 * Airflow in m³/min, fan flow in m³/s and resistance in practical units are traced both ways.
 * Without a service, values pass through unchanged.
 */
using System;
using System.Globalization;
using System.Reflection;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// Values are kept in internal units (m³/s) and shown in the unit the quantity service has
    /// chosen; IoC converts both ways and rounds to the unit's storage digits.
    /// </summary>
    [Collection("IoC")]
    public class UnitConversionTests
    {
        /// <summary>
        /// Quantity service that gives every quantity one unit and that unit's default formatting.
        /// </summary>
        public class QuantityService : DispatchProxy
        {
            /// <summary>
            /// Set right after the proxy is created; it serves both as the reported unit and as the
            /// source of its default formatting.
            /// </summary>
            public IPhysicalQuantityUnit Unit;

            /// <summary>
            /// Only QuantityUnit and QuantityFormatting are answered; any other member throws, so
            /// an unexpected call fails the test.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                switch (targetMethod.Name)
                {
                    case nameof(IPhysicalQuantityService.QuantityUnit):
                        return Unit;
                    case nameof(IPhysicalQuantityService.QuantityFormatting):
                        return Unit.DefaultFormatting;
                    default:
                        throw new NotSupportedException(targetMethod.Name);
                }
            }
        }

        private static void UseUnit(IPhysicalQuantityUnit unit)
        {
            IoC.SkipAssemblyLoading = true;
            // Create returns the interface type, so the result is cast through object to reach the
            // proxy class and set its Unit.
            var service = DispatchProxy.Create<IPhysicalQuantityService, QuantityService>();
            ((QuantityService)(object)service).Unit = unit;
            IoC.QuantityService = service;
        }

        [Fact]
        public void AirflowIsShownAndReadBackInCubicMetresPerMinute()
        {
            UseUnit(new AirQM3PerMinuteUnit());
            try
            {
                // 2.50666 m³/s × 60 = 150.3996 m³/min. The default call rounds this to 150.4,
                // while passing false returns it unrounded. In the other direction, 150.444 is cut
                // to the two storage digits, 150.44, before dividing by 60.
                Assert.Equal(150.4, IoC.UnitDisplayValue(AirQQuantity.IdValue, 2.50666));
                Assert.Equal(150.3996, IoC.UnitDisplayValue(AirQQuantity.IdValue, 2.50666, false).Value, 10);
                // The typed value is rounded to the storage digits before it is converted back.
                Assert.Equal(150.44 / 60, IoC.UnitInternalValue(AirQQuantity.IdValue, 150.444).Value, 12);
                Assert.Null(IoC.UnitDisplayValue(AirQQuantity.IdValue, null));
                // The string form shows no decimals, so 150.3996 prints as "150". With
                // hideZeroValue, 0.001 m³/s is 0.06 m³/min, which rounds to zero and prints as an
                // empty string.
                Assert.Equal("150", IoC.UnitDisplayValueStr(AirQQuantity.IdValue, 2.50666));
                Assert.Equal("", IoC.UnitDisplayValueStr(AirQQuantity.IdValue, 0.001, hideZeroValue: true));
            }
            finally
            {
                IoC.QuantityService = null;
            }
        }

        [Fact]
        public void FanFlowInCubicMetresPerSecondKeepsItsDecimals()
        {
            UseUnit(new FanQM3PerSecondUnit());
            try
            {
                // Parsed with the current culture, since the string uses its decimal separator. In
                // m³/s, 2.5 and 0.4 keep their decimals instead of rounding to whole numbers.
                Assert.Equal(2.5, double.Parse(IoC.UnitDisplayValueStr(FanQQuantity.IdValue, 2.5), CultureInfo.CurrentCulture));
                Assert.Equal(0.4, double.Parse(IoC.UnitDisplayValueStr(FanQQuantity.IdValue, 0.4), CultureInfo.CurrentCulture));
            }
            finally
            {
                IoC.QuantityService = null;
            }
        }

        [Fact]
        public void ResistanceIsShownAndReadBackInPracticalUnits()
        {
            UseUnit(new AirResistancePUUnit());
            try
            {
                // One N·s²/m⁸ (1 / 9.80665 internal) is about 8.942 PU.
                Assert.Equal(8.942, IoC.UnitDisplayValue(AirResistanceQuantity.IdValue, 1 / 9.80665, false).Value, 9);
                // Converting 8.942 back gives 1 / 9.80665 to nine digits, so the same factor
                // applies in both directions.
                Assert.Equal(1 / 9.80665, IoC.UnitInternalValue(AirResistanceQuantity.IdValue, 8.942).Value, 9);
            }
            finally
            {
                IoC.QuantityService = null;
            }
        }

        [Fact]
        public void WithoutQuantityServiceValuesPassUnchanged()
        {
            IoC.SkipAssemblyLoading = true;
            // Set to null explicitly, so the result does not depend on the order in which tests
            // run. Values then pass through unchanged and the unit text is empty.
            IoC.QuantityService = null;

            Assert.Equal(2.50666, IoC.UnitDisplayValue(AirQQuantity.IdValue, 2.50666));
            Assert.Equal(2.50666, IoC.UnitInternalValue(AirQQuantity.IdValue, 2.50666));
            Assert.Equal("", IoC.UnitStr(AirQQuantity.IdValue));
        }
    }
}
