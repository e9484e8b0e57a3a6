/*
 * Carries one page number as event data, set at construction and exposed read-only.
 */
using System;
using BRASAREX.PrintEngine;

namespace BRASAREX.PrintEngine
{
    public class PageEventArgs : EventArgs
    {
        private readonly int _pageNumber;

        public int PageNumber { get { return _pageNumber; } }

        public PageEventArgs(int pageNumber)
        {
            _pageNumber = pageNumber;
        }
    }
}
