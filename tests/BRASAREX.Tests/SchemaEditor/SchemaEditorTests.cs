using System.Collections.Generic;
using System.Reflection;
using BRASAREX.SchemaEditor;
using BRASAREX.Tests.WelmeRenCommon;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.SchemaEditor
{
    /// <summary>
    /// Schema editor: equipment costs kept in rubles and shown in the unit chosen for them; the
    /// oblique projection's parameters stay in their ranges.
    /// </summary>
    [Collection("IoC")]
    public class SchemaEditorTests
    {
        [Fact]
        public void CapitalCostsAreShownAndReadBackInThousandsOfRubles()
        {
            IoC.SkipAssemblyLoading = true;
            var service = DispatchProxy.Create<IPhysicalQuantityService, UnitConversionTests.QuantityService>();
            ((UnitConversionTests.QuantityService)(object)service).Unit = new RibItemCapitalCostsThRubUnit();
            IoC.QuantityService = service;
            try
            {
                Assert.Equal(1234.57, IoC.UnitDisplayValue(RibItemCapitalCostsQuantity.IdValue, 1234567.0).Value, 6);
                // The typed value is kept to the unit's two storage digits before it is converted back.
                Assert.Equal(12350, IoC.UnitInternalValue(RibItemCapitalCostsQuantity.IdValue, 12.34567).Value, 6);
            }
            finally
            {
                IoC.QuantityService = null;
            }
        }

        [Fact]
        public void ObliqueProjectionKeepsItsLastValidAngleAndDistortion()
        {
            var projection = new ObliqueProjectionVM("User-defined projection", 45, 100);
            var changed = new List<string>();
            projection.PropertyChanged += (o, e) => changed.Add(e.PropertyName);

            projection.OYAngle = 175;
            projection.OYAngle = 4;
            projection.OYDistortion = 0;
            projection.OYDistortion = 50;
            projection.OYDistortion = 101;

            Assert.Equal(175, projection.OYAngle);
            Assert.Equal(50, projection.OYDistortion);
            Assert.Equal(new[] { nameof(ObliqueProjectionVM.OYAngle), nameof(ObliqueProjectionVM.OYDistortion) }, changed);
            Assert.Throws<System.ArgumentOutOfRangeException>(() => new ObliqueProjectionVM("Preset", 176, 100));
        }
    }
}
