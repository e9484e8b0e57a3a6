namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Node codes for IScene.Nodes(int) by kind.
    /// </summary>
    public static class NodeType
    {
        /// <summary>
        /// Points of the emergency plan that documents are linked to: its positions (Position.CodeValue in BRASAREX.EmergencyPlan).
        /// </summary>
        public const int Point = 1001;
    }
}
