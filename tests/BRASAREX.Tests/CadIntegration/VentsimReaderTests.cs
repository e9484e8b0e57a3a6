/*
 * Writes a tab-separated export to a temp file and checks what CustomReaderCSV keeps from it:
 * titles come from the line after MAIN, only rows whose Stage column matches the asked stage are
 * kept, and reading stops at END MAIN, so the later stage-1 row is dropped.
 */
using System.IO;
using System.Linq;
using BRASAREX.CadIntegration.UI.Import_From_Ventsim;
using Xunit;

namespace BRASAREX.Tests.CadIntegration
{
    public class VentsimReaderTests
    {
        [Fact]
        public void ReadsTheRowsOfTheFirstStageUpToTheEndOfMain()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, new[]
                {
                    "MAIN\tExport",
                    "ID\tName\tType\tGUID\tStage\tX1\tY1\tZ1\tX2\tY2\tZ2\tArea",
                    "1\tShaft\t0\tA1\t1\t0\t0\t0\t0\t0\t-100\t12.5",
                    "2\tDrift\t0\tA2\t4\t0\t0\t-100\t50\t0\t-100\t9",
                    "3\tRaise\t0\tA3\t1\t50\t0\t-100\t50\t0\t-50\t4",
                    "END\tMAIN",
                    "4\tAfter\t0\tA4\t1\t0\t0\t0\t1\t1\t1\t1",
                });

                var reader = new CustomReaderCSV();
                // An empty stage argument gives the stage-1 rows.
                reader.Read(file, "");

                Assert.Equal("GUID", reader.Titles[3]);
                Assert.Equal(new[] { "Shaft", "Raise" }, reader.Rows.Select(r => r[1]));

                // Another stage is read by its own number.
                reader.Read(file, "4");
                // A second Read replaces Rows rather than adding to them.
                Assert.Equal(new[] { "Drift" }, reader.Rows.Select(r => r[1]));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
