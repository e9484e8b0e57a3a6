using System.Linq;
using Xunit;

namespace BRASAREX.Tests.PrintEngine
{
    /// <summary>
    /// The sheets printed for a page range, in the order they go to the printer.
    /// </summary>
    public class PageRangeTests
    {
        private static int[] PrintOrder(string range, int pageCount, bool reverseOrder)
        {
            var pageRange = PageRange.Parse(range, pageCount);
            return Enumerable.Range(0, pageRange.PrintedPageCount).Select(i => pageRange.NextPrintedPageIndex(i, reverseOrder)).ToArray();
        }

        [Fact]
        public void RangeIsPrintedForwardOrInReverse()
        {
            // One-based numbers; a range past the last sheet stops there.
            Assert.Equal(new[] { 0, 1, 2, 4, 8, 9 }, PrintOrder("1-3, 5,9-12", 10, false));
            Assert.Equal(new[] { 9, 8, 4, 2, 1, 0 }, PrintOrder("1-3, 5,9-12", 10, true));
            Assert.Equal(new[] { 3, 2, 1, 0 }, PrintOrder("1-4", 4, true));
        }
    }
}
