/*
 * Holds a flat set of text and numeric values with no logic, each property named by a letter and a
 * number. Strings start as null and numbers start at 0 until set.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class PassportVentilationModel
    {
        public string C29 { get; set; }
        public string C605 { get; set; }
        public double C158 { get; set; }
        public double C159 { get; set; }
        public double C160 { get; set; }
        /// <summary>
        /// Int fields such as C161 and C331 take only whole numbers, so a double cast into them is
        /// truncated toward zero, with 3.9 becoming 3.
        /// </summary>
        public int C161 { get; set; }
        public double C162 { get; set; }
        public double C163 { get; set; }
        public double C164 { get; set; }
        public double C172 { get; set; }
        public double C175 { get; set; }
        public string C182 { get; set; }
        public double C187 { get; set; }
        public string C213 { get; set; }
        public double C223 { get; set; }
        public double C225 { get; set; }
        public double C239 { get; set; }
        public double C241 { get; set; }
        public double C256 { get; set; }
        public double C285 { get; set; }
        public double C286 { get; set; }
        public double C287 { get; set; }
        public double C288 { get; set; }
        public double C289 { get; set; }
        public string C322 { get; set; }
        public double C329 { get; set; }
        public double C330 { get; set; }
        public int C331 { get; set; }
        public int C332 { get; set; }
        public double C343 { get; set; }
        public int C351 { get; set; }
        /// <summary>
        /// C372F, C372H and C372D share one number but differ in type: two are ints and one is a
        /// string.
        /// </summary>
        public int C372F { get; set; }
        public int C372H { get; set; }
        public string C372D { get; set; }
    }
}
