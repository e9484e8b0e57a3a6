/*
 * Queries printer information. Hard page margins and paper sizes for a named printer come from
 * System.Drawing.Printing settings, and the local and connected queues come from the WPF print
 * server. Each call builds fresh settings or a fresh server, so no printer data is cached between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Printing;
using System.Windows;

namespace BRASAREX.PrintEngine
{
    internal static class PrintUtility
    {
        public static Thickness PageHardMargins(string currentPrinterName)
        {
            if (currentPrinterName == null)
                throw new ArgumentNullException("currentPrinterName");
            // An empty name returns zero margins without creating printer settings.
            if (currentPrinterName == "")
                return new Thickness(0, 0, 0, 0);
            
            PrinterSettings printerSettings = new PrinterSettings();
            printerSettings.PrinterName = currentPrinterName;

            // The X margin is used for both left and right and the Y margin for both top and
            // bottom, so X=25 and Y=30 give a Thickness of (25,30,25,30) in the settings' own
            // units.
            double marginX = printerSettings.DefaultPageSettings.HardMarginX;
            double marginY = printerSettings.DefaultPageSettings.HardMarginY;

            return new Thickness(marginX, marginY, marginX, marginY);
        }
        public static IList<PaperSize> PaperSizes(string currentPrinterName)
        {
            if (currentPrinterName == null)
                throw new ArgumentNullException("currentPrinterName");
            List<PaperSize> p = new List<PaperSize>();
            PrinterSettings printerSettings = new PrinterSettings();
            printerSettings.PrinterName = currentPrinterName;
            foreach (PaperSize paperSize in printerSettings.PaperSizes)
            {
                // Only an exact, case-sensitive match on this name is filtered out; every other
                // size is kept in the printer's order.
                if (paperSize.PaperName != "Custom Size")
                    p.Add(paperSize);
            }
            return p;
        }
        public static PrintQueueCollection Printers()
        {
            PrintServer printServer = new PrintServer();
            // Both network connections and locally installed queues are returned in one
            // collection.
            PrintQueueCollection printQueues = printServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Local });
            return printQueues;
        }
    }
}
