/*
 * Converts lengths between millimetres, screen pixels and printer pixels using fixed ratios. A
 * screen pixel is 25.4/96 mm, and a printer pixel is 0.96 screen pixels. The mm-to-printer and
 * printer-to-mm paths are built by chaining the screen-pixel conversions. Example: 100 printer
 * pixels become 96 screen pixels, then 25.4 mm.
 */
using System;

namespace BRASAREX.PrintEngine
{
    internal static class Conversions
    {
        #region Constants

        private const double PrinterPixelsInMm = 0.26458333333333334;
        /// <summary>
        /// Screen and printer pixels share this mm size, which is 25.4/96.
        /// </summary>
        private const double ScreenPixelsInMm = PrinterPixelsInMm;
        private const double ScreenPixelsInPrinterPixels = 0.96;

        #endregion

        #region Conversions from printer pixels to screen pixels (1 printer pixel = 0.96 screen pixels)

        public static double FromPrinterPixelsToScreenPixels(this int printerPixels)
        {
            return printerPixels * ScreenPixelsInPrinterPixels;
        }

        public static double FromScreenPixelsToPrinterPixels(this double screenPixels)
        {
            return screenPixels / ScreenPixelsInPrinterPixels;
        }

        public static double FromPrinterPixelsToScreenPixels(this double printerPixels)
        {
            return printerPixels * ScreenPixelsInPrinterPixels;
        }

        #endregion

        #region Conversions from mm to screen pixels (1 screen pixel = 25.4/96 mm)

        public static double FromMmToScreenPixels(this double mms)
        {
            return mms / ScreenPixelsInMm;
        }
        public static double FromMmToScreenPixels(this int mms)
        {
            return mms / ScreenPixelsInMm;
        }

        public static double FromScreenPixelsToMms(this double screenPixels)
        {
            // Only this double overload rounds to one decimal, for example 793.7 px gives 210.0
            // mm. Both FromPrinterPixelsToMms overloads pass a double here, so their results are
            // rounded too.
            return Math.Round(screenPixels * ScreenPixelsInMm, 1);
        }
        public static double FromScreenPixelsToMms(this int screenPixels)
        {
            // Unlike the double overload, no rounding is applied here.
            return screenPixels * ScreenPixelsInMm;
        }

        public static double FromPrinterPixelsToMms(this double printerPixels)
        {
            return FromScreenPixelsToMms(FromPrinterPixelsToScreenPixels(printerPixels));
        }
        public static double FromPrinterPixelsToMms(this int printerPixels)
        {
            return FromScreenPixelsToMms(FromPrinterPixelsToScreenPixels(printerPixels));
        }

        /// <summary>
        /// Example: 210 mm becomes about 793.70 screen pixels, which divided by 0.96 gives about
        /// 826.77 printer pixels.
        /// </summary>
        public static double FromMmToPrinterPixels(this double mms)
        {
            return FromScreenPixelsToPrinterPixels(FromMmToScreenPixels(mms));
        }

        #endregion
    }
}
