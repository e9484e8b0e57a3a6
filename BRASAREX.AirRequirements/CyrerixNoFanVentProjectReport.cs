/*
 * Lists the through-ventilation design report under a language-dependent name at order index 12,
 * and builds it through a new CyrerixNoFanVentProject.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixNoFanVentProjectReport : CyrerixVentProjectReport
    {
        public override string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Workarea through ventilation design" : "Проект сквозного проветривания рабочей зоны";
            }
        }
        public override double OrderIndex => 12;
        public override bool Generate(string fileName, MineSection section)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }
            // Each call creates a fresh project, so Section never carries over between runs; a
            // null section is not checked here.
            return new CyrerixNoFanVentProject() { Section = section }.Generate(fileName);
        }
    }
}
