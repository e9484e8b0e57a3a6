using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// One object a check found at fault, with the action that shows it on the scheme.
    /// </summary>
    public class VerificationItem
    {
        private readonly Action _showAction;

        public VerificationItem(string name, string description, Guid objectId, Action showAction = null)
        {
            Name = name;
            Description = description;
            ObjectId = objectId;
            _showAction = showAction;
        }

        public string Name { get; }

        public string Description { get; }

        public Guid ObjectId { get; }

        public bool CanShowOnSchema => _showAction != null;

        public void ShowOnSchema()
        {
            _showAction?.Invoke();
        }
    }
}
