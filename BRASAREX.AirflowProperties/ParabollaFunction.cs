/*
 * Fits y = a·x² + b·x + c through three points in closed form, then evaluates the curve and its
 * slope; the default constructor gives the zero function.
 */
using System;

namespace BRASAREX.AirflowProperties
{
    public class ParabollaFunction
    {
        public const double MinDelta = 0.000001;

        private readonly double _a;
        private readonly double _b;
        private readonly double _c;

        public ParabollaFunction()
        {
            _a = 0;
            _b = 0;
            _c = 0;
        }

        public ParabollaFunction(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            // Any x difference within MinDelta becomes +MinDelta, whatever its sign, which keeps
            // the shared denominator non-zero. For points (0,0), (1,1), (2,4), the denominator is
            // (−1)(−1)(−2) = −2 and the formulas give a = 1, b = 0, c = 0, that is, y = x².
            var dx1 = Math.Abs(x1 - x2) > MinDelta ? x1 - x2 : MinDelta;
            var dx2 = Math.Abs(x2 - x3) > MinDelta ? x2 - x3 : MinDelta;
            var dx3 = Math.Abs(x1 - x3) > MinDelta ? x1 - x3 : MinDelta;
            _a = (x3 * (y2 - y1) + x2 * (y1 - y3) + x1 * (y3 - y2)) / (dx1 * dx2 * dx3);
            _b = (x3 * x3 * (y1 - y2) + x2 * x2 * (y3 - y1) + x1 * x1 * (y2 - y3)) / (dx1 * dx2 * dx3);
            _c = (x2 * x3 * (x2 - x3) * y1 + x3 * x1 * (x3 - x1) * y2 + x1 * x2 * (x1 - x2) * y3) / (dx1 * dx2 * dx3);
        }

        public double Calculate(double x)
        {
            return _a * x * x + _b * x + _c;
        }

        public double CalculateDerivative(double x)
        {
            return 2 * _a * x + _b;
        }

        public double A
        {
            get { return _a; }
        }

        public double B
        {
            get { return _b; }
        }

        public double C
        {
            get { return _c; }
        }
    }
}
