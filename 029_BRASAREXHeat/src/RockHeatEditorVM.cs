using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Модель представления окна редактирования породного массива.
    /// </summary>
    internal class RockHeatEditorVM : ViewModelBase
    {
    }
}
