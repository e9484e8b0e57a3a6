using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Модель формы выбора типа проекции: выбранный тип и поворот существующих выработок.
    /// </summary>
    internal class ProjectionTypeFormVM : ViewModelBase
    {
        private bool _isOblique;
        private bool _rotateAirways = true;

        /// <summary>
        /// Последняя созданная модель; её читают модели параллельной и косоугольной проекций.
        /// </summary>
        public static ProjectionTypeFormVM Default { get; private set; }

        public ProjectionTypeFormVM()
        {
            Default = this;
            _isOblique = IoC.Geolocation.ProjectionType == ProjectionTypes.Oblique;
        }

        public bool IsOblique
        {
            get => _isOblique;
            set
            {
                _isOblique = value;
                RaisePropertyChanged(nameof(IsOblique));
            }
        }

        public bool RotateAirways
        {
            get => _rotateAirways;
            set
            {
                _rotateAirways = value;
                RaisePropertyChanged(nameof(RotateAirways));
            }
        }
    }
}
