namespace BRASAREX.UI.Controls
{
    /// <summary>
    /// Оси куба проекции
    /// </summary>
    public class AxisWithObject
    {
        /// <summary>
        /// Точка в координатах куба: X - север, Y - восток, Z - высота
        /// </summary>
        public class Inner3DPoint
        {
            public Inner3DPoint(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            public double X { get; }

            public double Y { get; }

            public double Z { get; }
        }
    }
}
