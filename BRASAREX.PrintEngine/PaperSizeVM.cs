/*
 * Wraps a printing PaperSize for display, giving its name and its dimensions as whole-millimetre
 * text. Refresh raises change notifications for both strings so bound views read them again.
 */
using System;
using System.Drawing.Printing;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.PrintEngine;

namespace BRASAREX.PrintEngine
{
    public class PaperSizeVM : NotifyObject
    {
        public PaperSize PaperSize { get; private set; }

        public PaperSizeVM([NotNull] PaperSize paperSize)
        {
            if (paperSize == null)
                throw new ArgumentNullException("paperSize");

            PaperSize = paperSize;
        }

        public string PaperSizeString
        {
            get
            {
                if (PaperSize == null)
                    return "";

                // Width and height are converted from printer units to millimetres, then rounded
                // to zero decimals.
                Size size = new Size(Math.Round(Conversions.FromPrinterPixelsToMms(PaperSize.Width), 0),
                    Math.Round(Conversions.FromPrinterPixelsToMms(PaperSize.Height), 0));

                // Width is printed first, and placeholder {2} repeats the localized millimetre
                // unit after each number.
                return string.Format("{0} {2} X {1} {2}", size.Width, size.Height, IoC.Language.Text(CommonUITextModule.MillimeterUnitId));
            }
        }

        public string PaperNameString
        {
            get
            {
                if (PaperSize == null)
                    return "";

                return PaperSize.PaperName;
            }
        }

        /// <summary>
        /// Nothing is recomputed or stored here; listeners simply re-query both getters.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("PaperNameString");
            OnPropertyChanged("PaperSizeString");
        }
    }
}
