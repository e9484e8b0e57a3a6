/*
 * Parses a one-based print-range text such as "1-3,5" into one printed flag per page. It then maps
 * the n-th printed page back to its zero-based page index, going forward or backward. Parse is the
 * only way to build an instance, and it fixes the page count that bounds every flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX
{
    internal class PageRange
    {
        #region Field

        /// <summary>
        /// Exclusive upper bound for page indexes, set once by Parse.
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// One flag per zero-based page index. After Parse it has pageCount entries, or none when
        /// pageCount is 0.
        /// </summary>
        private readonly List<bool> _pages = new List<bool>();

        #endregion

        #region Constructor
        private PageRange()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Indexes outside 0..pageCount-1 are ignored, so page numbers in the text that lie beyond
        /// the document are dropped instead of throwing.
        /// </summary>
        private void SetPage(int pageIndex, bool pageIsPrinted)
        {
            if (pageIndex < 0)
            {
                return;
            }
            if (pageIndex >= this._pageCount)
            {
                return;
            }
            while (this._pages.Count <= pageIndex)
            {
                this._pages.Add(false);
            }
            this._pages[pageIndex] = pageIsPrinted;
            return;
        }

        public static PageRange Parse(string dataStr, int pageCount)
        {
            if (dataStr == null)
            {
                throw new ArgumentNullException("dataStr");
            }
            if (pageCount < 0)
            {
                throw new ArgumentOutOfRangeException("pageCount");
            }
            PageRange pageRange = new PageRange() { _pageCount = pageCount };
            // Pads the list to pageCount false entries so that unlisted pages count as not
            // printed. With pageCount 0 the index -1 is ignored and the list stays empty.
            pageRange.SetPage(pageCount - 1, false);
            string[] pieces = dataStr.Split(',');
            for (int i = 0; i < pieces.Length; i++)
            {
                string piece = pieces[i];
                // Example with pageCount 5 and text "1-3, 5": piece "1-3" sets indexes 0, 1 and 2,
                // and piece " 5" trims to 5 and sets index 4.
                string[] bounds = piece.Split('-');
                int firstPage = 0;
                // A piece whose first number fails to parse, such as "" or "-3", is skipped. Any
                // text after a second hyphen is ignored.
                if (int.TryParse(bounds[0].Trim(), out firstPage))
                {
                    if (bounds.Length <= 1)
                    {
                        pageRange.SetPage(firstPage - 1, true);
                    }
                    else
                    {
                        int lastPage = 0;
                        if (int.TryParse(bounds[1].Trim(), out lastPage))
                        {
                            // A range whose end fails to parse sets nothing. A reversed range such
                            // as "5-3" also sets nothing, because the loop never runs. Overlapping
                            // pieces just set the same flag again.
                            for (int j = firstPage - 1; j <= lastPage - 1; j++)
                            {
                                pageRange.SetPage(j, true);
                            }
                        }
                    }
                }
            }
            return pageRange;
        }

        /// <summary>
        /// pageIndex counts printed pages only. With indexes 0, 1, 2 and 4 printed, pageIndex 3
        /// gives 4; in reverse order it counts from the last printed page. Returns 0 when no printed
        /// page matches.
        /// </summary>
        public int NextPrintedPageIndex(int pageIndex, bool reverseOrder)
        {
            // Ordinal of the current page among printed pages seen so far in the chosen direction.
            int printedCount = 0;
            if (!reverseOrder)
            {
                for (int i = 0; i < this._pages.Count; i++)
                {
                    if (this._pages[i])
                    {
                        if (printedCount == pageIndex)
                        {
                            return i;
                        }
                        printedCount++;
                    }
                }
            }
            else
            {
                for (int j = this._pages.Count - 1; j >= 0; j--)
                {
                    if (this._pages[j])
                    {
                        if (printedCount == pageIndex)
                        {
                            return j;
                        }
                        printedCount++;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts true flags, so a page listed twice in the text is counted once.
        /// </summary>
        public int PrintedPageCount
        {
            get
            {
                return this._pages.Count((p) => p);
            }
        }

        #endregion
    }
}
