/*
 * Holds a layer's id, name and colour with an import flag that raises change notification only
 * when its value actually changes.
 */
using System;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    public class ImportedLayer : ViewModelBase
    {
        #region Fields

        private bool _isImported;

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Id, Name and Color are plain auto-properties, so later edits to them raise no
        /// notification.
        /// </summary>
        public Color Color { get; set; }

        public bool IsImported
        {
            get { return _isImported; }
            set
            {
                if (_isImported == value)
                    return;
                _isImported = value;
                RaisePropertyChanged("IsImported");
            }
        }

        #endregion
    }
}
