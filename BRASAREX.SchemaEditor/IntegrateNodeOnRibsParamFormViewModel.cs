using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Параметры соединения конечных узлов над выработками; отменено, пока не нажата кнопка OK.
    /// </summary>
    internal class IntegrateNodeOnRibsParamFormViewModel : ViewModelBase
    {
        public bool IsIntegrateNodesOverRibsChecked { get; set; } = true;

        public bool IsIntegrateRibsCrossRibsChecked { get; set; }

        public bool IsCanceled { get; set; } = true;
    }
}
