using BRASAREX.AirflowProperties;
using Xunit;

namespace BRASAREX.Tests.AirflowProperties
{
    /// <summary>
    /// The results of an airway kept by time, as the heat model's templates and commands read them
    /// for the current time.
    /// </summary>
    public class RibModelDataListTests
    {
        [Fact]
        public void TimeJustBelowAnEntryGivesThatEntry()
        {
            var list = new RibModelDataList();
            list.AddRibData(new RibModelData { Time = 0, Q = 1 });
            list.AddRibData(new RibModelData { Time = 10, Q = 2 });
            list.AddRibData(new RibModelData { Time = 20, Q = 3 });

            Assert.Equal(1, list.ForTime(5).Q);
            Assert.Equal(2, list.ForTime(9.9995).Q);
            Assert.Equal(3, list.ForTime(19.9995).Q);
        }
    }
}
