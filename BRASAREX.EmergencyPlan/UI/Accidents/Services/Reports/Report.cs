/*
 * Base class for report builders. It gives them shared layout constants and a helper that turns a
 * route's rescue party into a display name.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using ClosedXML.Excel;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports
{
    public class Report
    {
        #region Protected members
        protected const int LinesCount = 5;
        /// <summary>
        /// Text for a missing value; it is the same "-" that the sensor and phone book code treat
        /// as empty.
        /// </summary>
        protected const string EmptyValue = "-";
        protected const string ShortLine = "____________________________________";

        protected static string GetDepartmentName(RouteSettings path)
        {
            var result = path.RescueParty;       // Указан не идентификатор подразделения, а его наименование.
            // For example "Team 3" is returned as is, while text in Guid form goes to the catalog.
            if (Guid.TryParse(result, out var temp))
            {
                // Введён идентификатор – требуется определить наименование по каталогу.
                result = string.Empty;
                // The match compares each party Id with the raw RescueParty text, not with the
                // parsed Guid.
                var departmentFromService = RescuePartyService.Default.RescueParties.ToList().Find(r => r.Id == path.RescueParty);

                // When no party matches, the result stays an empty string rather than falling back
                // to the id text.
                if (departmentFromService != null) result = departmentFromService.DisplayName;
            }

            return result;
        }



        #endregion
    }
}
