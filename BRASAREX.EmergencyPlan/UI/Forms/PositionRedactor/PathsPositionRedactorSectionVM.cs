/*
 * Holds one position's accident-paths text for editing. Initialize loads the text from
 * PositionProperties and remembers the node, and Save writes the text back to that same node, so
 * Initialize must run before Save.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    public class PathsPositionRedactorSectionVM : ViewModelBase
    {
        private string _accidentPaths;
        private INode _currentPosition;

        public string AccidentPaths
        {
            get { return _accidentPaths; }
            set
            {
                _accidentPaths = value;
                // The change notification keeps the bound text box and the stored value in step.
                RaisePropertyChanged(nameof(AccidentPaths));
            }
        }

        public void Initialize(INode currentPosition)
        {
            _currentPosition = currentPosition;
            AccidentPaths = PositionProperties.AccidentPaths(currentPosition);
        }

        public void Save()
        {
            PositionProperties.SetAccidentPaths(_currentPosition, AccidentPaths);
        }

        public bool IsValidate()
        {
            // Any text is accepted, including an empty one.
            return true;
        }
    }
}
