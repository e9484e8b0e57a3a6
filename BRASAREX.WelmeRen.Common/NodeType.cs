namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Node codes for IScene.Nodes(int) by kind.
    /// </summary>
    public static class NodeType
    {
        /// <summary>
        /// Points of the emergency plan that documents are linked to: its positions (015 Position.CodeValue).
        /// </summary>
        public const int Point = 1001;
    }
}
