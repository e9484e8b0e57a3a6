/*
 * Carries a flat set of calculation values with no behaviour of its own. AmountAirSectionModel
 * creates one per instance through its CalculationData initializer, so every number starts at 0
 * and every string starts as null until a caller fills it.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class AmountAirSectionCalculationModel
    {
        public double K37 { get; set; }
        public double K40 { get; set; }
        public string K50 { get; set; }
        /// <summary>
        /// K51 and K241 are decimal while most of their neighbours are double, so any arithmetic
        /// that mixes them needs an explicit cast, for example (double)K51 * K52.
        /// </summary>
        public decimal K51 { get; set; }
        public double K52 { get; set; }
        public double K63 { get; set; }
        public double K65 { get; set; }
        public double K75 { get; set; }
        public double K76 { get; set; }
        public double K77 { get; set; }
        public string K94 { get; set; }
        public double K95 { get; set; }
        public double K96 { get; set; }
        public double K111 { get; set; }
        public double K112 { get; set; }
        public double K127 { get; set; }
        /// <summary>
        /// Integer fields such as K147 drop any fraction when filled from a double by a cast, so
        /// 2.7 becomes 2.
        /// </summary>
        public int K147 { get; set; }
        public string K158 { get; set; }
        public double K160 { get; set; }
        public int K169 { get; set; }
        public string K188 { get; set; }
        public double K189 { get; set; }
        public double K190 { get; set; }
        public double K191 { get; set; }
        public double K192 { get; set; }
        public double K202 { get; set; }
        public string K221 { get; set; }
        public double K223 { get; set; }
        public double K233 { get; set; }
        public decimal K241 { get; set; }
        public int K242 { get; set; }
        public int K243 { get; set; }
        public double K244 { get; set; }
        public double K245 { get; set; }
        public string K254 { get; set; }
        public double K256 { get; set; }
        public int K264 { get; set; }
        public double K275 { get; set; }
        public double K285 { get; set; }
        public double K286 { get; set; }
    }
}
