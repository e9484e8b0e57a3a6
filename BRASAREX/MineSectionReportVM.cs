/*
 * Wraps one IMineSectionReport for binding in the report dialog. The constructor rejects a null
 * report, and DisplayName passes the report's name through unchanged.
 */
using System;
using BRASAREX.WelmeRen.Common;

#pragma warning disable 169

namespace BRASAREX
{
    #region MineSectionReportVM

    internal class MineSectionReportVM : ViewModelBase
    {
        #region MineSectionReportVM ()

        public MineSectionReportVM (IMineSectionReport report)
        {
            if (report == null)
                throw new ArgumentNullException ("report");

            Report = report;
        }

        #endregion

        #region Report

        /// <summary>
        /// Assigned once in the constructor and never null, because the constructor rejects a null
        /// report.
        /// </summary>
        public IMineSectionReport Report { get; private set; }

        #endregion

        #region DisplayName

        public string DisplayName
        {
            #region get

            get { return Report.DisplayName; }

            #endregion
        }

        #endregion
    }

    #endregion
}
