namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// A pending route of PathSearchTask: the rib it arrives by, the end node it reaches and its
    /// length so far.
    /// </summary>
    internal class PathInfo
    {
        public IRib PathRib;

        public IRibEndNode NextEndNode;

        public double TotalPathLength;
    }
}
